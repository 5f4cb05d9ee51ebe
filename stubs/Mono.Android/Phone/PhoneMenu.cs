// The phone stand-in (stand-in only, no Mono.Android counterpart): the options menu the phone makes
// for an activity (IMenu) and its items (IMenuItem), kept in order.
using System.Collections.Generic;
using System.Linq;
using Android.Views;

namespace PhoneStandIn
{
    public sealed class PhoneMenu : Java.Lang.Object, IMenu
    {
        private readonly List<PhoneMenuItem> _items = new List<PhoneMenuItem>();

        /// <summary>
        /// The items, by their order, then as added.
        /// </summary>
        public IList<PhoneMenuItem> Items
        {
            get { return _items.OrderBy(i => i.Order).ToList(); }
        }

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new PhoneMenuItem(itemId, order, title);
            _items.Add(item);
            return item;
        }

        public IMenuItem FindItem(int id)
        {
            return _items.FirstOrDefault(i => i.ItemId == id);
        }

        public IMenuItem GetItem(int index)
        {
            return Items[index];
        }

        public int Size()
        {
            return _items.Count;
        }
    }

    public sealed class PhoneMenuItem : Java.Lang.Object, IMenuItem
    {
        private bool _visible = true;

        public PhoneMenuItem(int itemId, int order, string title)
        {
            ItemId = itemId;
            Order = order;
            Title = title;
        }

        public int ItemId { get; private set; }

        public int Order { get; private set; }

        public string Title { get; set; }

        public bool IsVisible
        {
            get { return _visible; }
        }

        public IMenuItem SetVisible(bool visible)
        {
            _visible = visible;
            return this;
        }
    }
}

// Stand-in for Android.Widget.AdapterView and AdapterView<T> of Mono.Android: a view whose items
// come from an adapter. PerformItemClick raises ItemClick, as a tap on a row does; a change of
// selection raises ItemSelected (or NothingSelected) later, when the phone runs its pending UI
// work, as Android does it after layout.
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        private int _selectedPosition = InvalidPosition;
        private int _notifiedPosition = InvalidPosition;
        private bool _selectionCheckPosted;

        protected AdapterView(Context context)
            : base(context)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public event EventHandler<NothingSelectedEventArgs> NothingSelected;

        public IOnItemClickListener OnItemClickListener { get; set; }

        public abstract IAdapter RawAdapter { get; set; }

        /// <summary>
        /// The number of items (for a list, its header rows too).
        /// </summary>
        public virtual int Count
        {
            get { return RawAdapter == null ? 0 : RawAdapter.Count; }
        }

        public int SelectedItemPosition
        {
            get { return _selectedPosition; }
        }

        public Java.Lang.Object SelectedItem
        {
            get { return _selectedPosition < 0 ? null : GetItemAtPosition(_selectedPosition); }
        }

        public virtual View SelectedView
        {
            get { return null; }
        }

        public abstract void SetSelection(int position);

        public virtual Java.Lang.Object GetItemAtPosition(int position)
        {
            return RawAdapter == null || position < 0 ? null : RawAdapter.GetItem(position);
        }

        public virtual long GetItemIdAtPosition(int position)
        {
            return RawAdapter == null || position < 0 ? InvalidPosition : RawAdapter.GetItemId(position);
        }

        /// <summary>
        /// Calls the item click listener and the ItemClick handlers with the row's view; true when
        /// there was one.
        /// </summary>
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            var handled = false;
            if (OnItemClickListener != null)
            {
                OnItemClickListener.OnItemClick(this, view, position, id);
                handled = true;
            }
            var itemClick = ItemClick;
            if (itemClick != null)
            {
                itemClick(this, new ItemClickEventArgs(this, view, position, id));
                handled = true;
            }
            return handled;
        }

        /// <summary>
        /// Moves the selection at once; the handlers hear of it when the phone runs its pending
        /// UI work, and only if the selection then differs from the one they last heard of.
        /// </summary>
        protected void SetSelectedPosition(int position)
        {
            _selectedPosition = position;
            if (_selectionCheckPosted)
                return;
            _selectionCheckPosted = true;
            Phone.Post(CheckSelectionChanged);
        }

        private void CheckSelectionChanged()
        {
            _selectionCheckPosted = false;
            if (_selectedPosition == _notifiedPosition)
                return;
            _notifiedPosition = _selectedPosition;
            if (_selectedPosition >= 0)
            {
                var itemSelected = ItemSelected;
                if (itemSelected != null)
                    itemSelected(this, new ItemSelectedEventArgs(this, SelectedView, _selectedPosition, GetItemIdAtPosition(_selectedPosition)));
            }
            else
            {
                var nothingSelected = NothingSelected;
                if (nothingSelected != null)
                    nothingSelected(this, new NothingSelectedEventArgs(this));
            }
        }

        public interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }

        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent)
            {
                Parent = parent;
            }

            public AdapterView Parent { get; private set; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context)
            : base(context)
        {
        }

        public abstract T Adapter { get; set; }

        public override IAdapter RawAdapter
        {
            get { return Adapter; }
            set { Adapter = (T)value; }
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Mobile.Common.Core
{
    /// <summary>
    /// The host activity's row of tabs (the view tab_host): each tab is a tab layout view showing
    /// its title; tapping it, or SelectTab with its title, runs its OnTabSelected. The tabs belong
    /// to the screen that added them and go when it does.
    /// </summary>
    public class TabHost
    {
        private readonly Context _context;
        private readonly ViewGroup _tabRow;
        private readonly List<Tab> _tabs = new List<Tab>();

        internal TabHost(Context context, ViewGroup tabRow)
        {
            _context = context;
            _tabRow = tabRow;
        }

        /// <summary>
        /// Runs the OnTabSelected of the first tab with that title, if there is one.
        /// </summary>
        public void SelectTab(string title)
        {
            var tab = _tabs.FirstOrDefault(t => t.Model.Title == title);
            if (tab != null)
                Select(tab);
        }

        internal void AddTab(TabModel model, object owner)
        {
            var view = LayoutInflater.From(_context).Inflate(Mobile.Common.Resource.Layout.tab, _tabRow, false);
            var label = view as TextView ?? view.FindViewById<TextView>(Mobile.Common.Resource.Id.title);
            if (label == null)
            {
                label = new TextView(_context) { Id = Mobile.Common.Resource.Id.title };
                view = label;
            }
            label.Text = model.Title;
            var tab = new Tab(model, owner, view);
            view.Click += (sender, e) => Select(tab);
            _tabs.Add(tab);
            if (_tabRow != null)
                _tabRow.AddView(view);
        }

        internal void RemoveTabsOf(object owner)
        {
            foreach (var tab in _tabs.Where(t => t.Owner == owner).ToList())
            {
                _tabs.Remove(tab);
                if (_tabRow != null)
                    _tabRow.RemoveView(tab.View);
            }
        }

        private void Select(Tab tab)
        {
            var onSelected = tab.Model.OnTabSelected;
            if (onSelected != null)
                onSelected();
        }

        private sealed class Tab
        {
            public Tab(TabModel model, object owner, View view)
            {
                Model = model;
                Owner = owner;
                View = view;
            }

            public TabModel Model { get; private set; }

            public object Owner { get; private set; }

            public View View { get; private set; }
        }
    }
}

namespace Mobile.Common.Core
{
    /// <summary>
    /// A nested fragment whose nested fragments are chosen with tabs in the host activity's tab
    /// row; its tabs go when its view does.
    /// </summary>
    public abstract class TabbedFragment<T> : NestedFragment<T>
    {
        /// <summary>
        /// Adds a tab; selecting it runs its OnTabSelected.
        /// </summary>
        public void AddTab(TabModel tab)
        {
            var host = Activity;
            if (host != null)
                host.TabHost.AddTab(tab, this);
        }

        public override void OnDestroyView()
        {
            var host = Activity;
            if (host != null)
                host.TabHost.RemoveTabsOf(this);
            base.OnDestroyView();
        }
    }
}

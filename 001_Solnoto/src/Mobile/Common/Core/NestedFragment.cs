namespace Mobile.Common.Core
{
    /// <summary>
    /// A fragment that shows other fragments inside its own views; Back goes to the one it
    /// showed last first.
    /// </summary>
    public abstract class NestedFragment<T> : BaseFragment<T>
    {
        private BaseFragment<T> _lastShown;

        /// <summary>
        /// Shows fragment in the view containerId of this fragment's layout, in place of the one
        /// there; showing the one already there changes nothing. Null shows nothing.
        /// </summary>
        public void ShowNestedFragment(int containerId, BaseFragment<T> fragment)
        {
            if (fragment == null || ChildFragmentManager.FindFragmentById(containerId) == fragment)
                return;
            ChildFragmentManager.BeginTransaction()
                .Replace(containerId, fragment)
                .Commit();
            _lastShown = fragment;
        }

        public override bool OnBackPressed()
        {
            return _lastShown != null && _lastShown.IsAdded && _lastShown.OnBackPressed();
        }
    }
}

using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;

namespace Mobile.Common.Core
{
    /// <summary>
    /// The app's main screen: a BaseActivity whose layout holds the fragment container, the side
    /// panel and the row of tabs (tab_host) of its tabbed fragments. It keeps the weighing
    /// scale's Bluetooth service for its fragments, tells when one is attached (FragmentAttached)
    /// and passes an intent it is given again (an NFC tag) to NewIntent.
    /// </summary>
    public abstract class FragmentHostActivity<T> : BaseActivity<T>
    {
        private TabHost _tabHost;

        protected FragmentHostActivity()
        {
        }

        /// <summary>
        /// The weighing scale's connection, while a screen uses it.
        /// </summary>
        public BaseBlueToothService BaseBlueToothService { get; set; }

        /// <summary>
        /// The tabs of the tabbed fragment on screen.
        /// </summary>
        public TabHost TabHost
        {
            get
            {
                if (_tabHost == null)
                    _tabHost = new TabHost(this, FindViewById(Mobile.Common.Resource.Id.tab_host) as ViewGroup);
                return _tabHost;
            }
        }

        /// <summary>
        /// Connects to the weighing scale for a screen, whose handler gets its readings; the app
        /// decides how. None by default.
        /// </summary>
        public virtual BaseBlueToothService StartWeighService(Handler handler)
        {
            return null;
        }

        public virtual void StopWeighService()
        {
            if (BaseBlueToothService != null)
                BaseBlueToothService.Stop();
        }

        /// <summary>
        /// Whether a receipt printer has been chosen; the app decides how. False by default.
        /// </summary>
        public virtual bool IsPrinterSet()
        {
            return false;
        }

        /// <summary>
        /// Readies the navigation drawer (the side panel the app puts in its layout). This
        /// platform has no sliding drawer: the side panel lies open beside the screen, so there
        /// is nothing to attach.
        /// </summary>
        public void SetupNavigationDrawer()
        {
        }

        /// <summary>
        /// Closes the navigation drawer after a choice in it; the side panel of this platform
        /// stays open beside the screen, so there is nothing to close.
        /// </summary>
        public void CloseNavigationDrawer()
        {
        }

        public override void OnAttachFragment(Fragment fragment)
        {
            base.OnAttachFragment(fragment);
            FragmentAttached();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            Intent = intent;
            NewIntent();
        }

        /// <summary>
        /// Called when one of the activity's fragments is attached.
        /// </summary>
        protected virtual void FragmentAttached()
        {
        }

        /// <summary>
        /// Called with Intent set to the intent the activity was given again (an NFC tag, say).
        /// </summary>
        protected virtual void NewIntent()
        {
        }
    }
}

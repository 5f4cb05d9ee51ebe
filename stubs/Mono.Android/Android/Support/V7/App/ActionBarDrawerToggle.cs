// Stand-in for Android.Support.V7.App.ActionBarDrawerToggle of Mono.Android (appcompat v7): ties a
// navigation drawer to the action bar's home button; it keeps whether the drawer indicator is
// shown.
using Android.App;

namespace Android.Support.V7.App
{
    public class ActionBarDrawerToggle : Java.Lang.Object
    {
        public ActionBarDrawerToggle(Activity activity, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            DrawerIndicatorEnabled = true;
        }

        public bool DrawerIndicatorEnabled { get; set; }

        /// <summary>
        /// The indicator is not drawn, so there is nothing to bring up to date.
        /// </summary>
        public void SyncState()
        {
        }
    }
}

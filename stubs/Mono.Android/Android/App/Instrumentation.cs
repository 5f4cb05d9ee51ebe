// Stand-in for Android.App.Instrumentation of Mono.Android: how the phone (or a test) runs an
// activity's and the application's lifecycle from outside: each call runs the callback of that
// name.
using Android.Content;
using Android.OS;

namespace Android.App
{
    public class Instrumentation : Java.Lang.Object
    {
        public Instrumentation()
        {
        }

        public void CallApplicationOnCreate(Application app)
        {
            app.OnCreate();
        }

        public void CallActivityOnCreate(Activity activity, Bundle icicle)
        {
            activity.OnCreate(icicle);
        }

        public void CallActivityOnStart(Activity activity)
        {
            activity.OnStart();
        }

        public void CallActivityOnResume(Activity activity)
        {
            activity.OnResume();
        }

        public void CallActivityOnPause(Activity activity)
        {
            activity.OnPause();
        }

        public void CallActivityOnStop(Activity activity)
        {
            activity.OnStop();
        }

        public void CallActivityOnDestroy(Activity activity)
        {
            activity.OnDestroy();
        }

        public void CallActivityOnNewIntent(Activity activity, Intent intent)
        {
            activity.OnNewIntent(intent);
        }

        /// <summary>
        /// Stand-in only (Android delivers results itself): hands an activity the result of one it
        /// started with StartActivityForResult.
        /// </summary>
        public void CallActivityOnActivityResult(Activity activity, int requestCode, Result resultCode, Intent data)
        {
            activity.OnActivityResult(requestCode, resultCode, data);
        }
    }
}

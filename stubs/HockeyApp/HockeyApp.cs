// Stand-in for the HockeyApp members the app calls. Crash reporting and metrics are a remote
// service that is not rebuilt: registration is kept so that it can be seen, and tracked events are
// written to the phone's log.
using System.Collections.Generic;
using Activity = global::Android.App.Activity;
using Application = global::Android.App.Application;

namespace HockeyApp
{
    public static class MetricsManager
    {
        public static void TrackEvent(string eventName, Dictionary<string, string> properties, Dictionary<string, double> measurements)
        {
            global::Android.Util.Log.Debug("HockeyApp", "event " + eventName);
        }
    }
}

namespace HockeyApp.Android
{
    public static class CrashManager
    {
        public static Activity RegisteredActivity { get; private set; }

        public static void Register(Activity activity)
        {
            RegisteredActivity = activity;
        }
    }
}

namespace HockeyApp.Android.Metrics
{
    public static class MetricsManager
    {
        public static void Register(Application application, string appId)
        {
        }
    }
}

namespace HockeyApp.Android.Utils
{
    public static class HockeyLog
    {
        public static int LogLevel { get; set; }
    }
}

// Stand-in for Android.Util.Log of Mono.Android: the phone's log, written to standard error.
using System;

namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string message)
        {
            Console.Error.WriteLine("D/{0}: {1}", tag, message);
            return 0;
        }

        public static int Error(string tag, string message, Java.Lang.Throwable throwable)
        {
            Console.Error.WriteLine("E/{0}: {1} {2}", tag, message, throwable == null ? "" : throwable.Message);
            return 0;
        }
    }
}

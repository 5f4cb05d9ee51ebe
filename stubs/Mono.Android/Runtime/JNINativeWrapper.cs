// Stand-in for Android.Runtime.JNINativeWrapper of Mono.Android. The JNI stand-in calls managed
// peers directly, so the delegate that Java would call is returned as it is.
using System;

namespace Android.Runtime
{
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }
}

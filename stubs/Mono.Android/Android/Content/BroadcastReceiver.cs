// Stand-in for Android.Content.BroadcastReceiver of Mono.Android: gets the broadcasts whose
// actions it was registered for (see Context.RegisterReceiver and Phone.SendBroadcast).
using System;
using Android.Runtime;

namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public BroadcastReceiver()
        {
        }

        protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract void OnReceive(Context context, Intent intent);
    }
}

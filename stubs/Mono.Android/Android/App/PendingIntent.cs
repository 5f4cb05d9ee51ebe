// Stand-in for Android.App.PendingIntent and Android.App.PendingIntentFlags of Mono.Android: an
// intent to start an activity later, on the app's behalf (the NFC reader sends one when a tag is
// read).
using System;
using Android.Content;

namespace Android.App
{
    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        UpdateCurrent = 0x08000000
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        private readonly Context _context;
        private readonly Intent _intent;

        private PendingIntent(Context context, Intent intent)
        {
            _context = context;
            _intent = intent;
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(context, intent);
        }

        /// <summary>
        /// Starts the activity with the intent, its action replaced by the fill-in intent's (when
        /// the fill-in has one) and the fill-in's extras added.
        /// </summary>
        public void Send(Context context, int code, Intent intent)
        {
            var sent = new Intent(_context, _intent.ComponentType).AddFlags(_intent.Flags);
            sent.SetAction(intent != null && intent.Action != null ? intent.Action : _intent.Action);
            sent.Extras.PutAll(_intent.Extras);
            if (intent != null)
                sent.Extras.PutAll(intent.Extras);
            Phone.StartActivity(context ?? _context, sent, -1);
        }
    }
}

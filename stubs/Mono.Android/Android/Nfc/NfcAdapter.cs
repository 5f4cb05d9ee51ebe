// Stand-in for Android.Nfc.NfcAdapter of Mono.Android: the phone's NFC reader. While an activity
// has foreground dispatch on, the phone sends a tag it reads through that activity's pending
// intent (ForegroundIntent.Send with an ActionTechDiscovered intent holding the tag as ExtraTag).
using Android.App;
using Android.Content;

namespace Android.Nfc
{
    public sealed class NfcAdapter : Java.Lang.Object
    {
        public const string ActionNdefDiscovered = "android.nfc.action.NDEF_DISCOVERED";
        public const string ActionTagDiscovered = "android.nfc.action.TAG_DISCOVERED";
        public const string ActionTechDiscovered = "android.nfc.action.TECH_DISCOVERED";
        public const string ExtraNdefMessages = "android.nfc.extra.NDEF_MESSAGES";
        public const string ExtraTag = "android.nfc.extra.TAG";

        /// <summary>
        /// Stand-in only: Android gives its one reader through GetDefaultAdapter; the phone makes
        /// it.
        /// </summary>
        public NfcAdapter()
        {
            IsEnabled = true;
        }

        public static NfcAdapter GetDefaultAdapter(Context context)
        {
            return Phone.NfcAdapter;
        }

        /// <summary>
        /// Settable here, so that the phone can turn its reader off.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Stand-in only: the activity that has foreground dispatch on, or null.
        /// </summary>
        public Activity ForegroundActivity { get; private set; }

        /// <summary>
        /// Stand-in only: the intent to send a read tag through while foreground dispatch is on.
        /// </summary>
        public PendingIntent ForegroundIntent { get; private set; }

        public IntentFilter[] ForegroundFilters { get; private set; }

        public string[][] ForegroundTechLists { get; private set; }

        public void EnableForegroundDispatch(Activity activity, PendingIntent intent, IntentFilter[] filters, string[][] techLists)
        {
            if (activity == null || intent == null)
                throw new Java.Lang.NullPointerException();
            ForegroundActivity = activity;
            ForegroundIntent = intent;
            ForegroundFilters = filters;
            ForegroundTechLists = techLists;
        }

        public void DisableForegroundDispatch(Activity activity)
        {
            if (ForegroundActivity != activity)
                return;
            ForegroundActivity = null;
            ForegroundIntent = null;
            ForegroundFilters = null;
            ForegroundTechLists = null;
        }
    }
}

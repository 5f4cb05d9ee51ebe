// Stand-in only, no Mono.Android counterpart: the seam between the Android platform stand-in and
// the phone it runs on. Whatever a platform call needs from the phone itself (its layouts,
// strings and menus, its current application, its activity and service starter, its UI thread's
// pending work, its Bluetooth devices, NFC reader and location provider, its storage) is found
// here. Every member has a plain default, so the platform works with no phone attached: layouts
// inflate to an empty FrameLayout, a string resource reads as its id, started activities and
// services are only logged, storage is a folder under the system temp path. The phone plugs in
// by setting these members; Reset puts the defaults back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Android.Bluetooth;
using Android.Content;
using Android.Graphics;
using Android.Locations;
using Android.Nfc;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public static class Phone
    {
        private static readonly object Gate = new object();
        private static readonly Queue<Action> PendingUiWork = new Queue<Action>();

        static Phone()
        {
            Reset();
        }

        // --- the app's resources -----------------------------------------------------------

        /// <summary>
        /// Builds the views of an app layout (LayoutInflater, SetContentView(int)): the context,
        /// the layout's id and the group the views will sit in (may be null; the inflater does
        /// not add them to it). Default: an empty FrameLayout.
        /// </summary>
        public static Func<Context, int, ViewGroup, View> Inflater { get; set; }

        /// <summary>
        /// Fills a menu from a menu resource (MenuInflater.Inflate): the context, the menu's id
        /// and the menu. Default: adds nothing.
        /// </summary>
        public static Action<Context, int, IMenu> MenuInflater { get; set; }

        /// <summary>
        /// The text of a string resource (GetString, GetText, SetText(int), Toast.MakeText(int)).
        /// Default: the id in decimal.
        /// </summary>
        public static Func<int, string> Strings { get; set; }

        /// <summary>
        /// The value of a colour resource (Resources.GetColor). Default: black.
        /// </summary>
        public static Func<int, Color> Colors { get; set; }

        /// <summary>
        /// The folder that holds the app's assets (AssetManager.Open). Default: Assets beside the
        /// running program.
        /// </summary>
        public static string AssetsFolder { get; set; }

        // --- the app -----------------------------------------------------------------------

        /// <summary>
        /// The running application (Application.Context, Activity.Application,
        /// Context.ApplicationContext). Default: none.
        /// </summary>
        public static Application CurrentApplication { get; set; }

        /// <summary>
        /// Every intent given to StartActivity or StartActivityForResult (or sent through a
        /// PendingIntent), in order.
        /// </summary>
        public static List<Intent> StartedActivities { get; private set; }

        /// <summary>
        /// Called after an activity start is logged: the context that started it, the intent and
        /// the request code (-1 without one). Default: none.
        /// </summary>
        public static Action<Context, Intent, int> ActivityStarting { get; set; }

        /// <summary>
        /// Called when an activity calls Finish. Default: none.
        /// </summary>
        public static Action<Activity> ActivityFinishing { get; set; }

        /// <summary>
        /// Every intent given to StartService, in order.
        /// </summary>
        public static List<Intent> StartedServices { get; private set; }

        /// <summary>
        /// Called after a service start is logged: the context and the intent. Default: none.
        /// </summary>
        public static Action<Context, Intent> ServiceStarting { get; set; }

        /// <summary>
        /// Every intent given to StopService (or a service's StopSelf), in order.
        /// </summary>
        public static List<Intent> StoppedServices { get; private set; }

        /// <summary>
        /// Called after a service stop is logged. Default: none.
        /// </summary>
        public static Action<Context, Intent> ServiceStopping { get; set; }

        // --- the screen --------------------------------------------------------------------

        /// <summary>
        /// The text of every toast shown, in order.
        /// </summary>
        public static List<string> Toasts { get; private set; }

        /// <summary>
        /// The dialogs on screen now, in the order they were shown.
        /// </summary>
        public static List<Dialog> ShowingDialogs { get; private set; }

        // --- the UI thread -----------------------------------------------------------------

        /// <summary>
        /// Queues work for the UI thread to do once the app's current code has returned (as
        /// Android does after a layout pass or a posted message): a spinner's selection
        /// notifications, the results of a Bluetooth scan.
        /// </summary>
        public static void Post(Action work)
        {
            lock (Gate)
                PendingUiWork.Enqueue(work);
        }

        /// <summary>
        /// Does the queued UI work, including work queued meanwhile, until none is left. The
        /// phone calls it whenever the app's code returns to it (after starting the app and after
        /// each user action).
        /// </summary>
        public static void RunPendingUiWork()
        {
            while (true)
            {
                Action work;
                lock (Gate)
                {
                    if (PendingUiWork.Count == 0)
                        return;
                    work = PendingUiWork.Dequeue();
                }
                work();
            }
        }

        // --- broadcasts --------------------------------------------------------------------

        internal sealed class Registration
        {
            public Registration(Context context, BroadcastReceiver receiver, IntentFilter filter)
            {
                Context = context;
                Receiver = receiver;
                Filter = filter;
            }

            public Context Context { get; private set; }

            public BroadcastReceiver Receiver { get; private set; }

            public IntentFilter Filter { get; private set; }
        }

        internal static List<Registration> Receivers { get; private set; }

        /// <summary>
        /// Delivers the intent at once to every registered receiver whose filter has its action.
        /// </summary>
        public static void SendBroadcast(Intent intent)
        {
            foreach (var registration in Receivers.ToArray())
            {
                if (registration.Filter.HasAction(intent.Action) && Receivers.Contains(registration))
                    registration.Receiver.OnReceive(registration.Context, intent);
            }
        }

        // --- devices -----------------------------------------------------------------------

        /// <summary>
        /// The Bluetooth devices in range. Those whose BondState is Bonded are the paired ones
        /// (BluetoothAdapter.BondedDevices); a scan (StartDiscovery) finds the others.
        /// </summary>
        public static List<BluetoothDevice> BluetoothDevices { get; private set; }

        /// <summary>
        /// The phone's Bluetooth adapter (BluetoothAdapter.DefaultAdapter); null for a phone
        /// without Bluetooth. Default: an enabled adapter.
        /// </summary>
        public static BluetoothAdapter BluetoothAdapter { get; set; }

        /// <summary>
        /// The phone's NFC reader (NfcAdapter.GetDefaultAdapter); null for a phone without NFC.
        /// Default: an enabled reader.
        /// </summary>
        public static NfcAdapter NfcAdapter { get; set; }

        /// <summary>
        /// The phone's location service (GetSystemService(Context.LocationService)). Default: GPS
        /// and network providers, enabled, with no fix yet.
        /// </summary>
        public static LocationManager LocationManager { get; set; }

        // --- storage -----------------------------------------------------------------------

        /// <summary>
        /// The external storage (Environment.ExternalStorageDirectory). Default: a folder under
        /// the system temp path.
        /// </summary>
        public static string ExternalStorageFolder { get; set; }

        /// <summary>
        /// The phone's data folder (Environment.DataDirectory, and Context.GetDatabasePath for a
        /// bare name). Default: a folder under the system temp path.
        /// </summary>
        public static string DataFolder { get; set; }

        /// <summary>
        /// Puts every member back to its default and forgets what was logged, registered or
        /// queued.
        /// </summary>
        public static void Reset()
        {
            Inflater = (context, layoutId, root) => new FrameLayout(context);
            MenuInflater = (context, menuId, menu) => { };
            Strings = id => id.ToString(CultureInfo.InvariantCulture);
            Colors = id => Color.Black;
            AssetsFolder = Path.Combine(AppContext.BaseDirectory, "Assets");
            CurrentApplication = null;
            StartedActivities = new List<Intent>();
            ActivityStarting = null;
            ActivityFinishing = null;
            StartedServices = new List<Intent>();
            ServiceStarting = null;
            StoppedServices = new List<Intent>();
            ServiceStopping = null;
            Toasts = new List<string>();
            ShowingDialogs = new List<Dialog>();
            Receivers = new List<Registration>();
            BluetoothDevices = new List<BluetoothDevice>();
            BluetoothAdapter = new BluetoothAdapter();
            NfcAdapter = new NfcAdapter();
            LocationManager = new LocationManager();
            var root = Path.Combine(Path.GetTempPath(), "garrafen-phone");
            ExternalStorageFolder = Path.Combine(root, "sdcard");
            DataFolder = Path.Combine(root, "data");
            lock (Gate)
                PendingUiWork.Clear();
        }

        internal static void StartActivity(Context context, Intent intent, int requestCode)
        {
            StartedActivities.Add(intent);
            if (ActivityStarting != null)
                ActivityStarting(context, intent, requestCode);
        }
    }
}

// The phone stand-in (stand-in only, no Mono.Android counterpart): a phone with the app on it, and
// what a user (a person at the Device console, or a test) does with it. Start loads the app into
// the Phone seam (its Resource class, resource folders, assets, storage folders, paired devices),
// creates its [Application] class and calls OnCreate, then starts its MainLauncher activity. Every
// user action runs on the calling thread as the phone's UI thread and returns once the app is
// quiet again (see UiThread.Settle). Exceptions the app throws meanwhile are its crashes: they are
// kept (Crashes), passed to the app's AppDomain.UnhandledException handlers, shown on the screen,
// and, unless Options.ThrowOnCrash is off, thrown from the action as an AppCrashException once the
// app is quiet. An action the user cannot do (no such view, a disabled button) is a
// PhoneException. One phone runs at a time in a process (the Phone seam is static).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Views;
using Android.Widget;

namespace PhoneStandIn
{
    public sealed class HandsetOptions
    {
        public HandsetOptions()
        {
            PrinterName = "DPP-250";
            ScaleName = "BT-SCALE";
            ThrowOnCrash = true;
            Timeout = TimeSpan.FromSeconds(30);
            QuietTime = TimeSpan.FromMilliseconds(50);
            ExtraResourceFolders = new List<string>();
        }

        /// <summary>
        /// The phone's storage (sdcard/, data/, home/, assets/ under it). Default: a new folder
        /// under the system temp path for each run.
        /// </summary>
        public string StorageFolder { get; set; }

        /// <summary>
        /// When set, the phone gets a copy of the app's assets whose AppConfig.xml names this
        /// server (ServerUrl); the app's own files are left as they are.
        /// </summary>
        public string ServerUrl { get; set; }

        /// <summary>
        /// Resources folders of libraries (layouts, strings) besides the app's own.
        /// </summary>
        public IList<string> ExtraResourceFolders { get; private set; }

        /// <summary>
        /// The paired receipt printer's name (null: none). Default "DPP-250", the name the app's
        /// printer setup writes for its DPP-250 type.
        /// </summary>
        public string PrinterName { get; set; }

        /// <summary>
        /// The paired weighing scale's name (null: none). Default "BT-SCALE".
        /// </summary>
        public string ScaleName { get; set; }

        /// <summary>
        /// Points HOME at the storage's home/ folder, for the whole process, so that the app's
        /// Environment.SpecialFolder.Personal (where it keeps its database) is home/Documents.
        /// Default off.
        /// </summary>
        public bool StorageIsHome { get; set; }

        /// <summary>
        /// Whether an action throws AppCrashException when the app crashed during it. Default on.
        /// </summary>
        public bool ThrowOnCrash { get; set; }

        public TimeSpan Timeout { get; set; }

        public TimeSpan QuietTime { get; set; }
    }

    /// <summary>
    /// Something the user cannot do on the screen as it is.
    /// </summary>
    public sealed class PhoneException : Exception
    {
        public PhoneException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// The app threw during a user action (the first exception is the inner one).
    /// </summary>
    public sealed class AppCrashException : Exception
    {
        public AppCrashException(Handset handset, IList<Exception> crashes)
            : base("the app crashed: " + crashes[0].GetType().Name + ": " + crashes[0].Message, crashes[0])
        {
            Handset = handset;
            Crashes = crashes;
        }

        public Handset Handset { get; private set; }

        public IList<Exception> Crashes { get; private set; }
    }

    public sealed class Handset
    {
        private readonly List<string> _notes = new List<string>();
        private readonly List<Exception> _crashes = new List<Exception>();
        private int _toastsShown;
        private int _notesShown;
        private int _crashesShown;
        private int _crashesThrown;

        private Handset(Assembly app, string appFolder, HandsetOptions options)
        {
            App = app;
            AppFolder = appFolder;
            Options = options;
            Ui = new UiThread { Timeout = options.Timeout, QuietTime = options.QuietTime };
        }

        /// <summary>
        /// The phone running now, or null.
        /// </summary>
        public static Handset Current { get; private set; }

        public Assembly App { get; private set; }

        public string AppFolder { get; private set; }

        public HandsetOptions Options { get; private set; }

        public AppResources Resources { get; private set; }

        public Inflation Inflation { get; private set; }

        public Activities Activities { get; private set; }

        public UiThread Ui { get; private set; }

        public Screen ScreenText { get; private set; }

        public Application Application { get; private set; }

        public ReceiptPrinter Printer { get; private set; }

        public WeighingScale Scale { get; private set; }

        public string StorageFolder { get; private set; }

        /// <summary>
        /// What the phone noted (system screens it lacks, taps that did nothing...), in order.
        /// </summary>
        public IList<string> Notes
        {
            get { return _notes.ToList(); }
        }

        /// <summary>
        /// Every exception the app threw on the phone, in order.
        /// </summary>
        public IList<Exception> Crashes
        {
            get { return _crashes.ToList(); }
        }

        /// <summary>
        /// Every toast shown, in order.
        /// </summary>
        public IList<string> Toasts
        {
            get
            {
                lock (Phone.Toasts)
                    return Phone.Toasts.ToList();
            }
        }

        /// <summary>
        /// The activity the user sees, or null when the app has closed.
        /// </summary>
        public Activity Activity
        {
            get { return Activities.Top; }
        }

        /// <summary>
        /// The dialog on top, or null.
        /// </summary>
        public Dialog Dialog
        {
            get
            {
                lock (Phone.ShowingDialogs)
                    return Phone.ShowingDialogs.LastOrDefault();
            }
        }

        // --- starting --------------------------------------------------------------------------

        /// <summary>
        /// Puts the app on a fresh phone and starts it. appFolder holds the app's Resources/ and
        /// Assets/.
        /// </summary>
        public static Handset Start(Assembly app, string appFolder, HandsetOptions options = null)
        {
            Phone.Reset();
            var handset = new Handset(app, appFolder, options ?? new HandsetOptions());
            Current = handset;
            handset.Load();
            handset.Act(handset.Launch);
            return handset;
        }

        private void Load()
        {
            StorageFolder = Options.StorageFolder ?? Path.Combine(Path.GetTempPath(), "garrafen-phone",
                "run-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff", CultureInfo.InvariantCulture) + "-" + Environment.ProcessId
                + "-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            Phone.ExternalStorageFolder = Path.Combine(StorageFolder, "sdcard");
            Phone.DataFolder = Path.Combine(StorageFolder, "data");
            Directory.CreateDirectory(Phone.ExternalStorageFolder);
            Directory.CreateDirectory(Phone.DataFolder);
            if (Options.StorageIsHome)
            {
                // .NET on Linux gives Personal as $HOME/Documents, and "" while that is missing.
                var home = Path.Combine(StorageFolder, "home");
                Directory.CreateDirectory(Path.Combine(home, "Documents"));
                Environment.SetEnvironmentVariable("HOME", home);
            }
            Phone.AssetsFolder = Assets();

            var resourceType = AppResources.FindResourceClass(App);
            Android.Runtime.ResourceIdManager.ApplicationResourceType = resourceType;
            Android.Runtime.ResourceIdManager.UpdateIdValues();
            var folders = new List<string> { Path.Combine(AppFolder, "Resources") };
            folders.AddRange(Options.ExtraResourceFolders);
            Resources = new AppResources(resourceType, folders);
            Inflation = new Inflation(Resources);
            ScreenText = new Screen(Resources);
            Phone.Strings = Resources.GetString;
            Phone.Colors = Resources.GetColor;
            Phone.Inflater = Inflation.Inflate;
            Phone.MenuInflater = Inflation.InflateMenu;

            if (Options.PrinterName != null)
            {
                Printer = new ReceiptPrinter(Options.PrinterName, "00:19:0E:10:00:01");
                Phone.BluetoothDevices.Add(Printer.Device);
                Ui.AddBusyCheck(Printer.Busy);
            }
            if (Options.ScaleName != null)
            {
                Scale = new WeighingScale(Options.ScaleName, "00:19:0E:10:00:02");
                Phone.BluetoothDevices.Add(Scale.Device);
                Ui.AddBusyCheck(Scale.Busy);
            }

            Activities = new Activities(text => Resources.Text(text), Note);
            Activities.PlugIn();
        }

        /// <summary>
        /// The app's Assets folder, or, for another server, a copy of it under the storage.
        /// </summary>
        private string Assets()
        {
            var assets = Path.Combine(AppFolder, "Assets");
            if (Options.ServerUrl == null)
                return assets;
            var copy = Path.Combine(StorageFolder, "assets");
            Directory.CreateDirectory(copy);
            if (Directory.Exists(assets))
            {
                foreach (var file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
                {
                    var target = Path.Combine(copy, Path.GetRelativePath(assets, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target, true);
                }
            }
            var config = Path.Combine(copy, "AppConfig.xml");
            var document = File.Exists(config) ? XDocument.Load(config) : new XDocument(new XElement("config"));
            document.Root.SetElementValue("ServerUrl", Options.ServerUrl);
            using (var writer = new StreamWriter(config, false, new UTF8Encoding(false)))
                document.Save(writer);
            return copy;
        }

        private void Launch()
        {
            var types = TypesOf(App).ToList();
            var applicationType = types.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract
                && t.GetCustomAttribute<ApplicationAttribute>(false) != null);
            if (applicationType == null)
                Note("the app has no [Application] class; it runs with a plain Android.App.Application");
            Application = applicationType == null ? new Application() : (Application)Activities.New(applicationType);
            Phone.CurrentApplication = Application;
            Activities.Instrumentation.CallApplicationOnCreate(Application);

            var launcher = types.FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract
                && t.GetCustomAttribute<ActivityAttribute>(false) != null && t.GetCustomAttribute<ActivityAttribute>(false).MainLauncher);
            if (launcher == null)
                throw new PhoneException("the app has no activity marked [Activity(MainLauncher = true)]");
            Activities.Start(Application, new Intent(Application, launcher).SetAction("android.intent.action.MAIN"), -1);
        }

        /// <summary>
        /// Puts the phone away: its devices drop their connections (so the app's threads reading
        /// them end) and it is no longer the current phone. The app is not told.
        /// </summary>
        public void Stop()
        {
            foreach (var device in new PairedDevice[] { Printer, Scale })
            {
                if (device == null)
                    continue;
                device.SwitchedOn = false;
                foreach (var link in device.Links)
                    link.Dispose();
            }
            if (Current == this)
                Current = null;
        }

        /// <summary>
        /// The types of an assembly that load (a type whose base is missing is left out).
        /// </summary>
        public static IEnumerable<Type> TypesOf(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        // --- reading ---------------------------------------------------------------------------

        /// <summary>
        /// The screen as text: the activity (title, fragments, views, menu), the dialogs over it,
        /// then what is new since the last reading: toasts, the phone's notes, the app's crashes.
        /// </summary>
        public string Screen()
        {
            var text = new StringBuilder();
            using (Ui.Enter())
            {
                var activity = Activity;
                if (activity == null)
                {
                    text.AppendLine("=== (no activity: the app is not running) ===");
                }
                else
                {
                    Read(() => ScreenText.Activity(activity, text), text);
                    try
                    {
                        PhoneStandIn.Screen.Menu(Menu(activity), Resources, text);
                    }
                    catch (Exception e)
                    {
                        text.Append("menu: (the app failed to make it: ").Append(e.Message).AppendLine(")");
                    }
                }
                List<Dialog> dialogs;
                lock (Phone.ShowingDialogs)
                    dialogs = Phone.ShowingDialogs.ToList();
                foreach (var dialog in dialogs)
                    Read(() => ScreenText.Dialog(dialog, text), text);
            }
            var toasts = Toasts;
            foreach (var toast in toasts.Skip(_toastsShown))
                text.Append("toast: ").AppendLine(toast);
            _toastsShown = toasts.Count;
            foreach (var note in _notes.Skip(_notesShown).ToList())
                text.Append("note: ").AppendLine(note);
            _notesShown = _notes.Count;
            foreach (var crash in _crashes.Skip(_crashesShown).ToList())
                text.Append("!! the app crashed: ").Append(crash.GetType().FullName).Append(": ").AppendLine(crash.Message)
                    .AppendLine(string.Join(Environment.NewLine, (crash.StackTrace ?? "").Split('\n').Take(4).Select(l => "     " + l.Trim())));
            _crashesShown = _crashes.Count;
            return text.ToString();
        }

        /// <summary>
        /// Reading the screen runs the app's adapters (GetView); what they throw is a crash.
        /// </summary>
        private void Read(Action read, StringBuilder text)
        {
            try
            {
                read();
            }
            catch (Exception e)
            {
                Crashed(e);
                text.AppendLine("  (the rest cannot be shown: the app crashed while drawing it)");
            }
        }

        /// <summary>
        /// The visible view with that id name (or text, hint, content description), where the user
        /// can touch: in the dialog on top if one shows, else in the activity. Null when none.
        /// </summary>
        public View Find(string idOrText)
        {
            var hit = ScreenText.Find(TouchableRoot(), idOrText, null, v => true);
            return hit == null ? null : hit.View;
        }

        public T Find<T>(string idOrText) where T : View
        {
            var hit = ScreenText.Find(TouchableRoot(), idOrText, null, v => v is T);
            return hit == null ? null : (T)hit.View;
        }

        /// <summary>
        /// The options menu of the activity as the app makes it now.
        /// </summary>
        public PhoneMenu Menu(Activity activity)
        {
            var menu = new PhoneMenu();
            activity.OnCreatePanelMenu(0, menu);
            return menu;
        }

        // --- acting ----------------------------------------------------------------------------

        /// <summary>
        /// Types text into a field (its old text replaced).
        /// </summary>
        public void Type(string field, string text)
        {
            Act(() =>
            {
                var hit = Touchable(field, null, v => v is EditText, "a field");
                ((EditText)hit.View).Text = text;
            });
        }

        /// <summary>
        /// Taps a view (by id name or its text). A view in a list's row that has no click handler
        /// of its own taps the row.
        /// </summary>
        public void Tap(string idOrText)
        {
            TapIn(null, idOrText);
        }

        /// <summary>
        /// Taps a view in a list's row (numbered from 1 as on the screen).
        /// </summary>
        public void TapInRow(int row, string idOrText)
        {
            TapIn(row, idOrText);
        }

        private void TapIn(int? row, string idOrText)
        {
            Act(() =>
            {
                var hit = Touchable(idOrText, row, v => true, "a view");
                if (hit.List != null && (hit.View == hit.Row || (!hit.View.PerformClick() && !(hit.View is CompoundButton))))
                {
                    ClickRow(hit.List, hit.Position);
                    return;
                }
                if (hit.List == null && !hit.View.PerformClick())
                    Note("tap " + idOrText + ": nothing happened (it has no click handler)");
            });
        }

        /// <summary>
        /// Picks a list row or spinner item, numbered from 1 as on the screen.
        /// </summary>
        public void Pick(string listOrSpinner, int row)
        {
            Act(() => PickAt(Touchable(listOrSpinner, null, v => v is AdapterView, "a list or spinner").View, row - 1));
        }

        /// <summary>
        /// Picks the list row or spinner item whose text is the given one (exactly, ignoring case,
        /// else the first that contains it).
        /// </summary>
        public void Pick(string listOrSpinner, string text)
        {
            Act(() =>
            {
                var view = Touchable(listOrSpinner, null, v => v is AdapterView, "a list or spinner").View;
                var rows = RowTexts(view);
                var position = rows.FindIndex(r => string.Equals(r.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase));
                if (position < 0)
                    position = rows.FindIndex(r => r.IndexOf(text.Trim(), StringComparison.OrdinalIgnoreCase) >= 0);
                if (position < 0)
                    throw new PhoneException(listOrSpinner + " has no row \"" + text + "\"");
                PickAt(view, position);
            });
        }

        private void PickAt(View view, int position)
        {
            var rows = RowTexts(view);
            if (position < 0 || position >= rows.Count)
                throw new PhoneException(ScreenText.IdName(view) + " has no row " + (position + 1) + " (it has " + rows.Count + ")");
            var spinner = view as Spinner;
            if (spinner != null)
                spinner.SetSelection(position);
            else
                ClickRow((AdapterView)view, position);
        }

        private static List<string> RowTexts(View view)
        {
            var spinner = view as Spinner;
            if (spinner != null)
                return PhoneStandIn.Screen.SpinnerItems(spinner);
            var list = view as ListView;
            var rows = new List<string>();
            if (list != null)
            {
                for (var i = 0; i < list.ChildCount; i++)
                    rows.Add(PhoneStandIn.Screen.RowText(list.GetChildAt(i)));
            }
            return rows;
        }

        private static void ClickRow(AdapterView view, int position)
        {
            var list = view as ListView;
            if (list != null && list.Adapter != null && position >= list.HeaderViewsCount
                && !list.Adapter.IsEnabled(position - list.HeaderViewsCount))
                throw new PhoneException("row " + (position + 1) + " cannot be tapped (its adapter says it is disabled)");
            var row = list != null ? list.GetChildAt(position) : null;
            view.PerformItemClick(row, position, view.GetItemIdAtPosition(position));
        }

        /// <summary>
        /// Presses a button of the dialog on top: "positive", "negative", "neutral", a button's
        /// text, an item's text or number (from 1), or any view of the dialog by id or text.
        /// </summary>
        public void PressDialog(string button)
        {
            Act(() =>
            {
                var dialog = Dialog;
                if (dialog == null)
                    throw new PhoneException("no dialog is showing");
                var alert = dialog as AlertDialog;
                var which = button.Trim().ToLowerInvariant();
                if (alert != null && (which == "positive" || which == "negative" || which == "neutral"))
                {
                    var type = which == "positive" ? DialogButtonType.Positive : which == "negative" ? DialogButtonType.Negative : DialogButtonType.Neutral;
                    var pressed = alert.GetButton((int)type);
                    if (pressed.Visibility != ViewStates.Visible)
                        throw new PhoneException("the dialog has no " + which + " button");
                    if (!pressed.Enabled)
                        throw new PhoneException("the " + which + " button is disabled");
                    pressed.PerformClick();
                    return;
                }
                int number;
                if (alert != null && alert.ListView.Visibility == ViewStates.Visible && int.TryParse(which, out number))
                {
                    PickAt(alert.ListView, number - 1);
                    return;
                }
                var hit = ScreenText.Find(dialog.Window.DecorView, button, null, v => v is Button && v.Enabled)
                    ?? ScreenText.Find(dialog.Window.DecorView, button, null, v => v.Enabled);
                if (hit == null)
                    throw new PhoneException("the dialog has no button or item \"" + button + "\"");
                if (hit.List != null)
                    ClickRow(hit.List, hit.Position);
                else if (!hit.View.PerformClick())
                    Note("dialog " + button + ": nothing happened (it has no click handler)");
            });
        }

        /// <summary>
        /// Turns the date dialog on top to a date, as the user turns its wheels; its OK sets it.
        /// </summary>
        public void PickDate(DateTime date)
        {
            Act(() =>
            {
                var picker = Dialog as DatePickerDialog;
                if (picker == null)
                    throw new PhoneException("no date dialog is showing");
                picker.UpdateDate(date.Year, date.Month - 1, date.Day);
            });
        }

        /// <summary>
        /// Chooses an item of the activity's options menu (by id name or title).
        /// </summary>
        public void ChooseMenu(string idOrTitle)
        {
            Act(() =>
            {
                if (Dialog != null)
                    throw new PhoneException("a dialog is showing; the menu cannot be opened");
                var activity = RequireActivity();
                var items = Menu(activity).Items.Where(i => i.IsVisible).ToList();
                var item = items.FirstOrDefault(i => Resources.NameOf("id", i.ItemId) == idOrTitle)
                    ?? items.FirstOrDefault(i => string.Equals(i.Title, idOrTitle.Trim(), StringComparison.OrdinalIgnoreCase));
                if (item == null)
                    throw new PhoneException("the menu has no item \"" + idOrTitle + "\"" + (items.Count == 0 ? " (it is empty)" : ""));
                activity.OnMenuItemSelected(0, item);
            });
        }

        /// <summary>
        /// The Back key: the dialog on top gets it, else the activity.
        /// </summary>
        public void Back()
        {
            Act(() =>
            {
                var dialog = Dialog;
                if (dialog != null)
                    dialog.OnBackPressed();
                else
                    RequireActivity().OnBackPressed();
            });
        }

        /// <summary>
        /// Puts a weight on the paired scale; an open connection gets the reading.
        /// </summary>
        public void ScaleReads(decimal kg)
        {
            if (Scale == null)
                throw new PhoneException("no scale is paired");
            Act(() =>
            {
                Scale.Put(kg);
                if (Scale.Links.Count == 0)
                    Note("the scale reads " + kg.ToString("0.00", CultureInfo.InvariantCulture) + " kg; the app is not connected to it");
            });
        }

        /// <summary>
        /// Holds a card carrying the code to the phone's NFC reader.
        /// </summary>
        public void Nfc(string code, NfcCardKind kind = NfcCardKind.Ultralight, byte[] classicKey = null)
        {
            Act(() =>
            {
                var reader = Phone.NfcAdapter;
                if (reader == null || !reader.IsEnabled)
                {
                    Note("NFC is off: the card was not read");
                    return;
                }
                if (reader.ForegroundIntent == null)
                {
                    Note("no activity is reading NFC (foreground dispatch is off): the card was ignored");
                    return;
                }
                reader.ForegroundIntent.Send(reader.ForegroundActivity, 0, NfcCards.Intent(code, kind, classicKey));
            });
        }

        /// <summary>
        /// A location fix from both providers (GPS and network).
        /// </summary>
        public void Location(double latitude, double longitude)
        {
            Act(() =>
            {
                var manager = Phone.LocationManager;
                foreach (var provider in new[] { LocationManager.GpsProvider, LocationManager.NetworkProvider })
                {
                    if (manager.AllProviders.Contains(provider))
                        manager.SetTestProviderLocation(provider, new Location(provider) { Latitude = latitude, Longitude = longitude, Accuracy = 5 });
                }
            });
        }

        /// <summary>
        /// Turns the phone's location (both providers) on or off, as in its quick settings.
        /// </summary>
        public void LocationOn(bool on)
        {
            Act(() =>
            {
                foreach (var provider in Phone.LocationManager.AllProviders)
                    Phone.LocationManager.SetTestProviderEnabled(provider, on);
            });
        }

        /// <summary>
        /// Lets the app run for the given time (doing its UI work as it comes), then waits for it
        /// to be quiet.
        /// </summary>
        public void Wait(TimeSpan time)
        {
            Act(() => Ui.Run(time, Crashed));
        }

        /// <summary>
        /// Runs code on the phone's UI thread, as app code would run, then waits for the app to be
        /// quiet.
        /// </summary>
        public void Do(Action action)
        {
            Act(action);
        }

        /// <summary>
        /// Crashes the app on its UI thread, as Android's activity manager does with am crash: the
        /// exception reaches the app's uncaught-exception handlers.
        /// </summary>
        public void Crash()
        {
            Act(() => { throw new Java.Lang.RuntimeException("shell-induced crash"); });
        }

        /// <summary>
        /// Waits for the app to be quiet; false when it was still busy at the timeout (the reason is
        /// noted).
        /// </summary>
        public bool Settle()
        {
            using (Ui.Enter())
                return SettleNow();
        }

        // --- helpers ---------------------------------------------------------------------------

        private void Act(Action action)
        {
            var wait = Ui.Timeout + Ui.Timeout;
            using (new Timer(state => Console.Error.WriteLine("E/Phone: the app has not given the UI thread back for "
                + wait.TotalSeconds.ToString(CultureInfo.InvariantCulture) + " s: it is blocked (on Android: Application Not Responding)"), null, wait, System.Threading.Timeout.InfiniteTimeSpan))
            using (Ui.Enter())
            {
                SettleNow();
                try
                {
                    action();
                }
                catch (PhoneException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    Crashed(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                }
                SettleNow();
            }
            if (Options.ThrowOnCrash && _crashes.Count > _crashesThrown)
            {
                var crashes = _crashes.Skip(_crashesThrown).ToList();
                _crashesThrown = _crashes.Count;
                throw new AppCrashException(this, crashes);
            }
        }

        private bool SettleNow()
        {
            string busy;
            if (Ui.Settle(Crashed, out busy))
                return true;
            Note("the app was still busy after " + Ui.Timeout.TotalSeconds.ToString(CultureInfo.InvariantCulture) + " s: " + busy);
            return false;
        }

        /// <summary>
        /// As on Android, an exception nothing caught reaches the app's AppDomain.UnhandledException
        /// handlers (on Android the process then ends; here the phone keeps the app running).
        /// </summary>
        private void Crashed(Exception e)
        {
            lock (_crashes)
                _crashes.Add(e);
            Console.Error.WriteLine("E/Phone: the app crashed: " + e);
            try
            {
                System.Runtime.ExceptionServices.ExceptionHandling.RaiseAppDomainUnhandledExceptionEvent(e);
            }
            catch (Exception handlerFailure)
            {
                Console.Error.WriteLine("E/Phone: the app's handler of the crash failed: " + handlerFailure);
            }
        }

        private void Note(string note)
        {
            lock (_notes)
                _notes.Add(note);
        }

        private Activity RequireActivity()
        {
            var activity = Activity;
            if (activity == null)
                throw new PhoneException("the app is not running (no activity)");
            return activity;
        }

        private View TouchableRoot()
        {
            var dialog = Dialog;
            if (dialog != null)
                return dialog.Window.DecorView;
            return RequireActivity().Window.DecorView;
        }

        private Hit Touchable(string key, int? row, Func<View, bool> wanted, string what)
        {
            var root = TouchableRoot();
            var hit = ScreenText.Find(root, key, row, wanted);
            if (hit == null)
            {
                var where = Dialog != null ? "the dialog on top" : "the screen";
                var anywhere = ScreenText.Find(root, key, row, v => true);
                throw new PhoneException(anywhere != null
                    ? "\"" + key + "\" on " + where + " is a " + anywhere.View.GetType().Name + ", not " + what
                    : "no visible \"" + key + "\"" + (row == null ? "" : " in row " + row) + " on " + where);
            }
            if (!hit.View.Enabled)
                throw new PhoneException("\"" + key + "\" is disabled");
            return hit;
        }
    }
}

/*
 * Runs the app's main screen. On creation it builds the side panel, starts the cumulative weights
 * sync service, shows the routes screen, starts location tracking, prepares NFC reading, backs up
 * the database and clears old field data, and asks the user to confirm or pick a vehicle. The
 * location callbacks share the provider name, last fix and accuracy criteria fields with the setup
 * code, and save each fix through the GPS coordinates repository. NFC foreground dispatch is
 * switched on in Resumed and off in Paused. NewIntent reads NDEF text or Mifare card blocks, pulls
 * out a braced code and hands it on before showing the NFC details screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.Nfc;
using Android.Nfc.Tech;
using Android.OS;
using Garrafen.Core.Login;
using Garrafen.Mobile.Core.GPS;
using Garrafen.Mobile.Core.Settings;
using Garrafen.Mobile.NFc;
using Garrafen.Mobile.SidePanel;
using Garrafen.Mobile.Sync.Incoming;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Mobile.GPS;
using Mobile.Common.Core;
using Mobile.Common.Util;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Routes;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.FieldAcquisition;
using Garrafen.Core.MasterData.Repositories;
using Java.IO;
using Java.Nio.Channels.Spi;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Garrafen.Mobile.GPS;
using Android.Locations;
using Android.Nfc;
using Android.Nfc.Tech;
using Java.IO;
using Android.Content;
using Garrafen.Mobile.Login;
using Android;
using Newtonsoft.Json;
using Garrafen.Core.VehicleLoadingUnloading;
using Garrafen.Core.Storage;
using HockeyApp.Android;
using HockeyApp.Android.Metrics;
using HockeyApp.Android.Utils;

namespace Garrafen.Mobile
{
    /// <summary>
    /// SingleInstance launch mode keeps one instance, and the tech-discovered filter with the
    /// filter_nfc resource routes tag intents to it. Orientation and screen-size changes are
    /// declared as handled, so Android does not recreate the activity on rotation and fields such
    /// as _currentLocation keep their values.
    /// </summary>
    [Activity(Label = "MainActivity"
        , LaunchMode = LaunchMode.SingleInstance
        , ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize
        , WindowSoftInputMode = Android.Views.SoftInput.AdjustPan
        , Theme = "@style/AppThemektda")]
    [IntentFilter(new[] { NfcAdapter.ActionTechDiscovered }, Categories = new[] { Intent.CategoryDefault })]
    [MetaData(NfcAdapter.ActionTechDiscovered, Resource = "@xml/filter_nfc")]
    public class MainActivity : FragmentHostActivity<MobileUser>, ILocationListener
    {

        // Shared by the location setup and the provider callbacks. Its Accuracy is switched
        // between Fine and Coarse as providers are enabled or disabled.
        private readonly Criteria criteriaForLocationService = new Criteria { Accuracy = Accuracy.Fine };
        // Latest known fix. It can stay null when no provider has a last known location.
        private Android.Locations.Location _currentLocation;
        private GpsCoordinatesRepository _gpsCoordinatesRepository;
        private LocationManager _locationManager;
        // Provider used for update requests. It is empty when no enabled provider matched at
        // startup, and every provider callback overwrites it with the provider that reported.
        private string _locationProvider;
        private LoginSettingsRepository _loginSettingsRepository;
        // The NDEF text/plain filter and the tech-discovered filter built in EnableNfcReader,
        // passed to foreground dispatch on resume.
        private IntentFilter[] _ndefExchangeFilters;
        private NfcAdapter _nfcAdapter;
        // Intent that returns dispatched tags to this same activity. It is built in
        // EnableNfcReader and used in EnableNdefExchangeMode.
        private PendingIntent _nfcPendingIntent;


        // Called by LocationManager for each update requested in InitializeLocationManager, at
        // most every 5 minutes and after at least 1 metre of movement.
        public void OnLocationChanged(Android.Locations.Location location)
        {
            try
            {
                _currentLocation = location;

                // With no fix it falls back to the provider's last known location and warns the
                // user, and nothing is saved.
                if (_currentLocation == null)
                {
                    _currentLocation = _locationManager.GetLastKnownLocation(_locationProvider);
                    Toast.MakeText(App, "Unable to determine your location.", ToastLength.Short).Show();
                }
                else
                {
                    // Widens the shared criteria to Coarse when the GPS provider is off, so later
                    // provider queries can match network providers.
                    if (_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
                    {
                        criteriaForLocationService.Accuracy = Accuracy.Fine;
                    }
                    else
                    {
                        criteriaForLocationService.Accuracy = Accuracy.Coarse;
                    }

                    // Each fix is stored with the device's local time, not the fix's own
                    // timestamp.
                    var gps = new GpsCoordinates
                    {
                        Latitude = location.Latitude,
                        Longitude = location.Longitude,
                        LastUpdated = DateTime.Now
                    };
                    _gpsCoordinatesRepository.Save(gps);
                }
                _currentLocation.Set(location);
            }
            catch (Java.Lang.Exception except)
            {
                // Errors are only written to the console, so a failed save does not propagate out
                // of the system callback.
                Console.WriteLine(except);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        // Drops the shared criteria to Coarse and records the provider that went off.
        public void OnProviderDisabled(string provider)
        {
            try
            {
                _locationProvider = provider;
                criteriaForLocationService.Accuracy = Accuracy.Coarse;
            }
            catch (Java.Lang.Exception except)
            {
                Console.WriteLine(except);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        // Raises the criteria to Fine and refreshes _currentLocation from the newly enabled
        // provider, which may give null if it has no fix yet.
        public void OnProviderEnabled(string provider)
        {
            try
            {
                _locationProvider = provider;
                criteriaForLocationService.Accuracy = Accuracy.Fine;
                _currentLocation = _locationManager.GetLastKnownLocation(_locationProvider);
            }
            catch (Java.Lang.Exception except)
            {
                Console.WriteLine(except);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        // Records only the provider name; the status and extras are ignored.
        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
            _locationProvider = provider;
        }

        // Builds the Bluetooth weighing service around the caller's handler. It is stored in
        // BaseBlueToothService so that StopWeighService can stop it later.
        public override BaseBlueToothService StartWeighService(Handler weighServiceHander)
        {
            var bluetoothService = new Garrafen.Mobile.Bluetooth.BluetoothService(weighServiceHander);
            BaseBlueToothService = bluetoothService;
            return bluetoothService;
        }

        public override void StopWeighService()
        {
            // Does nothing if no weighing service was ever started.
            BaseBlueToothService?.Stop();
        }

        // Order matters: the base setup runs first, and the GPS repository must be resolved before
        // InitializeLocationManager, because the location updates requested there save through it.
        public override void Created(Bundle bundle)
        {
            base.Created(bundle);

            SetupNavigationFragment();

            StartService(new Intent(this, typeof(CummulativeWeightsSyncService)));
            Show(typeof(RoutesFragment));
            _gpsCoordinatesRepository = Resolve<GpsCoordinatesRepository>();
            InitializeLocationManager();
            // Builds the pending intent and filters that EnableNdefExchangeMode needs when the
            // activity resumes.
            EnableNfcReader();
            DeleteOldData();
            SetDefaultTransPorter();
            SetUpHockeyAppInsights();
        }

        private void SetUpHockeyAppInsights()
        {
        }

        // Reads the vehicle-loading bypass flag. A missing setting counts as true. Otherwise
        // bool.TryParse decides: "True" or "true" gives true, and any unparsable text gives false.
        private bool GetBypassVehicleLoadSetting()
        {
            var appSettingsRepository = Resolve<AppSettingsRepository>();

            var enableByPassVehicleLoading = appSettingsRepository.GetByKey(SettingsKeys.EnableByPassVehicleLoading)?.Value;
            if (enableByPassVehicleLoading == null)
                return true;

            var shouldBypass = false;
            bool.TryParse(enableByPassVehicleLoading, out shouldBypass);
            return shouldBypass;
        }

        // Runs only when bypass is on. If a transporter is already saved, it asks the user to
        // confirm that vehicle. If not, it shows a non-cancelable list of active transporters'
        // registration numbers and saves the chosen one.
        private void SetDefaultTransPorter()
        {
            if (!GetBypassVehicleLoadSetting())
                return;

            _loginSettingsRepository = Resolve<LoginSettingsRepository>();
            var theme = Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert;
            var settings = _loginSettingsRepository.GetSettings();

            var costcentreRepos = Resolve<ITransporterRepository>();
            var database = Resolve<Database>();
            var alltransporters = costcentreRepos.GetAllActiveTransporters(database);
            // The array is built from alltransporters in the same order, so args.Which in the
            // click handler indexes straight back into that list.
            var trucks = alltransporters.Select(d => d.VehicleRegistrationNo).ToArray();

            var transporterDialog = new AlertDialog.Builder(this, theme);
            transporterDialog.SetTitle("Select Your Vehicle");
            transporterDialog.SetItems(trucks, (sender, args) =>
            {
                var selectedIndex = args.Which;
                // Guards against a negative Which value, which is not a list position.
                if (selectedIndex < 0)
                    return;

                var selectedPorter = alltransporters[selectedIndex];
                // The whole transporter object is stored as JSON in the login settings and
                // persisted immediately.
                settings.TransPortercontent = JsonConvert.SerializeObject(selectedPorter);
                _loginSettingsRepository.Save(settings);
            });
            // The list cannot be dismissed by back or an outside tap, so the user must pick a
            // vehicle.
            transporterDialog.SetCancelable(false);

            var builder = new AlertDialog.Builder(this);
            // Applies the dialog theme to the confirmation dialog only on SDK 24 or later; older
            // versions get the default builder.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 24)
            {
                builder = new AlertDialog.Builder(this, theme);
            }

            // "Change" reopens the transporter list, and "Yes" just closes the dialog and keeps
            // the saved transporter.
            builder.SetNegativeButton("Change", (sender, args) => { transporterDialog.Show(); });
            builder.SetPositiveButton("Yes", (sender, args) => { });
            builder.SetTitle("Confirm Vehicle");
            if (!string.IsNullOrEmpty(settings.TransPortercontent))
            {
                builder.SetMessage(string.Format("Is {0} your current vehicle?", settings.DefaultTrans.VehicleRegistrationNo));
                builder.SetCancelable(false);
                builder.Show();
            }
            else
            {
                transporterDialog.Show();
                return;
            }
        }

        // Gets the system LocationManager and picks a provider. It requests periodic updates and
        // seeds _currentLocation from GPS, then from the network provider if GPS has no fix.
        // Failures are only logged.
        private void InitializeLocationManager()
        {
            try
            {
                _locationManager = (LocationManager)Android.App.Application.Context.GetSystemService(Context.LocationService);
                // Coarse accuracy lets network providers qualify too; the second argument limits
                // the results to enabled providers.
                criteriaForLocationService.Accuracy = Accuracy.Coarse;
                var acceptableLocationProviders = _locationManager.GetProviders(criteriaForLocationService, true);

                // The first matching provider is used. An empty string means no updates are
                // requested, though the last known location is still read.
                _locationProvider = acceptableLocationProviders.Any() ? acceptableLocationProviders.First() : string.Empty;

                if (!string.IsNullOrEmpty(_locationProvider))
                {
                    // 300000 ms is 5 minutes, and 1f is a 1-metre minimum distance between
                    // updates, delivered to this activity's ILocationListener methods.
                    _locationManager.RequestLocationUpdates(_locationProvider, 300000L,
                        1f, this);
                }

                _currentLocation = _locationManager.GetLastKnownLocation(LocationManager.GpsProvider);
                if (_currentLocation == null)
                {
                    _currentLocation = _locationManager.GetLastKnownLocation(LocationManager.NetworkProvider);
                }
            }
            catch (Java.Lang.Exception exec)
            {
                Console.WriteLine(exec);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        // Saves the current fix with local time. It returns without saving when there is no fix.
        private void SavelastKnownGpsCoordinates()
        {
            if (_currentLocation == null)
            {
                return;
            }

            if (_currentLocation != null)
            {
                var gps = new GpsCoordinates
                {
                    Latitude = _currentLocation.Latitude,
                    Longitude = _currentLocation.Longitude,
                    LastUpdated = DateTime.Now
                };
                _gpsCoordinatesRepository.Save(gps);
            }
            else
            {
                Toast.MakeText(App, "Unable to determine your location.", ToastLength.Short).Show();
            }
        }

        // Sets up the drawer, then places the side panel fragment into the NavigationContent
        // container.
        private void SetupNavigationFragment()
        {
            SetupNavigationDrawer();
            var navigationFragment = new SidePanelFragment();
            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.NavigationContent, navigationFragment)
                .Commit();
        }

        // Runs on every resume. It returns early when the EnableGps setting is missing or not
        // "true", or when either GPS or network location is already on. Otherwise it shows a
        // dialog to log out or to open the system location settings.
        private void ShowEnableGpsDialog()
        {
            var appSettingsRepository = Resolve<AppSettingsRepository>();
            var enableGpsSetting = appSettingsRepository.GetByKey(SettingsKeys.EnableGps)?.Value;
            if (enableGpsSetting == null)
                return;

            _locationManager = (LocationManager)GetSystemService(Context.LocationService);
            // An unparsable setting value leaves enable false, which skips the dialog.
            bool enable; bool.TryParse(enableGpsSetting, out enable);
            if (!enable)
                return;

            var gpsProviderEnabled = _locationManager.IsProviderEnabled(LocationManager.GpsProvider);
            var networkProviderEnabled = _locationManager.IsProviderEnabled(LocationManager.NetworkProvider);
            if ((networkProviderEnabled) || (gpsProviderEnabled))
            {
                return;
            }

            if (string.IsNullOrEmpty(enableGpsSetting))
                return;

            if (_locationManager.IsProviderEnabled(LocationManager.GpsProvider))
            {
                StartService(new Intent(this, typeof(GarrafenGpsService)));
                return;
            }

            var dialog = new EnableGpsDialog(this);
            // Logging out pops the top fragment, finishes the activity and shows the no-GPS
            // message.
            dialog.LogoutEventHandler += () =>
            {
                App.Logout();
                SupportFragmentManager.PopBackStackImmediate();
                Finish();
                Toast.MakeText(this, Resource.String.NoGpsMsg, ToastLength.Short).Show();
                dialog.Dismiss();
            };
            // Request code 5875 must match the check in OnActivityResult, which starts the GPS
            // service when the user returns.
            dialog.StartGpsServiceEventHandler += () =>
            {
                dialog.Dismiss();
                StartActivityForResult(new Intent("android.settings.LOCATION_SOURCE_SETTINGS"),
                    5875);
            };

            // If the dialog is already showing it is only dismissed, and Setup is not called
            // again.
            if (dialog.IsShowing)
            {
                dialog.Dismiss();
                return;
            }
            dialog.Setup();
        }

        // Runs only when the repository reports old field acquisition or dispatch transactions. It
        // backs up the database first, then deletes on a background task while a non-cancelable
        // spinner blocks the screen.
        private void DeleteOldData()
        {
            var currentdate = DateTime.Now;
            var repos = Resolve<FieldAcquisitionDataRepository>();
            // First day of the current month, used only in the progress message.
            var monthstartdate = new DateTime(currentdate.Year, currentdate.Month, 1);

            var oldtransactionscount = repos.GetOldFieldAcquisitionTransactionsCount();
            var oldDispactionscount = repos.GetOldDispatchTransactionsCount();

            if (oldtransactionscount > 0 || oldDispactionscount > 0)
            {
                ExportDb();
                Toast.MakeText(this, "Kindly wait as old data is deleted ", ToastLength.Long).Show();
                var pd = new ProgressDialog(this);
                pd.SetMessage(string.Format("Deleting transactions older than {0}... ", monthstartdate));
                pd.SetProgressStyle(ProgressDialogStyle.Spinner);
                pd.SetCancelable(false);
                pd.Show();
                // The delete runs off the UI thread. The continuation is scheduled on the captured
                // UI context so that pd.Dismiss runs on the main thread.
                System.Threading.Tasks.Task.Run(() => 
                {
                    repos.DeleteOldOnes();
                }).ContinueWith(t => pd.Dismiss(),
                System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        // Copies the live database file into the app's files directory, named by year, month and
        // day without zero padding. Running it more than once on the same day overwrites that
        // day's copy.
        private void ExportDb()
        {
            var currentDB = Resolve<Database>().DatabasePath;
            // Resolves the stored database path to the app's database file.
            var currentImage = GetDatabasePath(currentDB);
            var sd = FilesDir;
            var currentdate = DateTime.Now;
            var dbName = $"Garrafen_xam_{currentdate.Date.Year}_{currentdate.Date.Month}_{currentdate.Date.Day}.db";
            File backupImage = new File(sd, dbName);



            try
            {
                // An IOException is only logged. The caller's deletion still goes ahead without a
                // backup.
                CopyFile(currentImage, backupImage);
            }
            catch (IOException ioe)
            {
                Android.Util.Log.Error("failed", ioe.Message, ioe);
            }
        }

        // Copies src to dst through file channels. FileOutputStream truncates any existing dst
        // first.
        private void CopyFile(File src, File dst)
        {
            var inputFileChannel = new Java.IO.FileInputStream(src).Channel;
            var outputFileChannel = new Java.IO.FileOutputStream(dst).Channel;

            try
            {
                // Transfers Size() bytes starting at position 0 in one call. Both channels are
                // closed in finally, even if the transfer throws.
                inputFileChannel.TransferTo(0, inputFileChannel.Size(), outputFileChannel);
            }
            finally
            {
                inputFileChannel?.Close();
                outputFileChannel?.Close();
            }
        }

        // Matches the request code from the location settings intent in ShowEnableGpsDialog. The
        // GPS service starts whatever the result code is.
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 5875)
            {
                StartService(new Intent(this, typeof(GarrafenGpsService)));
            }
        }

        // Handles tags delivered by foreground dispatch or the tech-discovered filter. Both
        // branches hand a string to App.Put before showing NfcDetailsProcessorFragment.
        protected override void NewIntent()
        {
            var action = Intent.Action;
            if (action == NfcAdapter.ActionNdefDiscovered)
            {
                NdefMessage[] messages = GetNdefMessage(Intent);
                var item = "";

                if (messages.Length != 0)
                    item = GetDataStoredOnTag(messages.FirstOrDefault());

                // Drops the first three payload characters. For an NFC text record with a
                // two-letter language code, these are the status byte and the language code.
                var newvalue = item.Remove(0, 3);
                App.Put(newvalue, typeof(string));
                Show(typeof(NfcDetailsProcessorFragment));
            }
            else if (action == NfcAdapter.ActionTechDiscovered)
            {
                // Tech-discovered tags are read as Mifare cards. An empty result shows nothing.
                var card = ProcessForMifares(Intent);
                if (!string.IsNullOrEmpty(card))
                {
                    // Strips every non-alphanumeric character, so a braced code such as "{AB-12}"
                    // becomes "AB12".
                    var vc = Regex.Replace(card, @"[^0-9a-zA-Z]+", "").Trim();
                    App.Put(vc, typeof(string));
                    Show(typeof(NfcDetailsProcessorFragment));
                }

            }
        }

        // Chooses the reader by tag type: Mifare Classic tags go to ProcessForClassics, and
        // everything else is tried as Ultralight.
        private string ProcessForMifares(Intent intent)
        {
            var tagFromIntent = intent.GetParcelableExtra(NfcAdapter.ExtraTag);
            var mifareClassic = MifareClassic.Get((Tag)tagFromIntent);
            return mifareClassic == null ? ProcessForUltraLights(intent) : ProcessForClassics(intent);
        }

        // Returns the braced code found in pages 4 onward, or an empty string when the tag is not
        // Ultralight or no code is found.
        private string ProcessForUltraLights(Intent intent)
        {
            var tagFromIntent = intent.GetParcelableExtra(NfcAdapter.ExtraTag);
            var ultralight = MifareUltralight.Get((Tag)tagFromIntent);
            if (ultralight == null)
                return string.Empty;
            var card = "";
            try
            {
                ultralight?.Connect();
                var offset = 4;
                // Each ReadPages call returns four pages, or 16 bytes. Offsets 4, 8 up to 44 give
                // at most 11 reads, or 176 bytes, of text.
                var response = ultralight.ReadPages(offset);
                while (response != null && offset < 48)
                {
                    card += System.Text.Encoding.ASCII.GetString(response);
                    offset = offset + 4;
                    response = ultralight.ReadPages(offset);
                }
            }
            catch (Java.Lang.Exception except) { }
            // A Java exception ends the reading early, and ExtractCode runs on whatever text was
            // gathered so far.
            return ExtractCode(card);
        }

        // Authenticates each sector with the same Key A. It reads selected blocks of the
        // authenticated sectors as ASCII and returns the first braced code from the combined text.
        private string ProcessForClassics(Intent intent)
        {
            var tagFromIntent = intent.GetParcelableExtra(NfcAdapter.ExtraTag);
            var mifareClassic = MifareClassic.Get((Tag)tagFromIntent);
            if (mifareClassic == null)
                return string.Empty;
            var card = "";
            try
            {
                mifareClassic?.Connect();
                var sectorsize = mifareClassic.SectorCount;
                var blockTobeRead = 0;
                for (var i = 0; i < sectorsize; i++)
                {
                    // SectorToBlock gives the first block index of sector i, and the inner loop
                    // advances it once per block in that sector.
                    blockTobeRead = mifareClassic.SectorToBlock(i);
                    var key = GetVcAuthKeyForMifarClassic();
                    // Sectors that fail authentication are skipped silently and add nothing to the
                    // text.
                    var isAuthenticated = mifareClassic.AuthenticateSectorWithKeyA(i, key);
                    if (isAuthenticated)
                    {
                        try
                        {
                            var blockCountInSector = mifareClassic.GetBlockCountInSector(i);
                            byte[] response = null;
                            for (var j = 0; j < blockCountInSector; j++)
                            {
                                // Only these blocks are read: the data blocks of sectors 0 to 7 in
                                // the four-block layout. Block 0 and every sector trailer (3, 7,
                                // 11 and so on) are excluded.
                                if (blockTobeRead == 1
                                    || blockTobeRead == 2
                                    || blockTobeRead == 4
                                    || blockTobeRead == 5
                                    || blockTobeRead == 6
                                    || blockTobeRead == 8
                                    || blockTobeRead == 9
                                    || blockTobeRead == 10
                                    || blockTobeRead == 12
                                    || blockTobeRead == 13
                                    || blockTobeRead == 14
                                    || blockTobeRead == 16
                                    || blockTobeRead == 17
                                    || blockTobeRead == 18
                                    || blockTobeRead == 20
                                    || blockTobeRead == 21
                                    || blockTobeRead == 22
                                    || blockTobeRead == 24
                                    || blockTobeRead == 25
                                    || blockTobeRead == 26
                                    || blockTobeRead == 28
                                    || blockTobeRead == 29
                                    || blockTobeRead == 30
                                    )
                                {
                                    response = mifareClassic.ReadBlock(blockTobeRead);
                                    if (response != null)
                                    {
                                        card += System.Text.Encoding.ASCII.GetString(response);
                                    }
                                }
                                blockTobeRead++;
                            }
                        }
                        catch (Java.Lang.Exception exe)
                        {
                            // A read failure in one sector is shown as a toast, and the loop moves
                            // on to the next sector.
                            Toast.MakeText(App, String.Format("Error occured as sector {0}:\n + {1}", i, exe.Message), ToastLength.Long).Show();
                        }
                    }
                }
                card = ExtractCode(card);
                return card;
            }
            catch (Java.IO.IOException e)
            {
                var localized = e.LocalizedMessage;
                Console.WriteLine(e);
            }
            catch (System.Exception e) { }

            return card;
        }

        //https://stackoverflow.com/questions/18917199/how-to-authenticates-mifare-classic-sector-with-specificed-key-xamarin-androi
        private byte[] GetVcAuthKeyForMifarClassic()
        {
            // The key is the ASCII bytes of this string, produced by converting it to hex with
            // GetHexStringFromString and back with GetBytesFromHexString.
            var full = "XXXXXX";
            var hexString = GetHexStringFromString(full);
            var bytes = GetBytesFromHexString(hexString);
            return bytes;
        }
        // Parses pairs of hex digits at even positions, so "4A0F" gives {0x4A, 0x0F}. An
        // odd-length input makes the last Substring throw.
        public byte[] GetBytesFromHexString(string input)
        {

            byte[] arr = Enumerable.Range(0, input.Length)
                .Where(x => x % 2 == 0)
                .Select(x => Convert.ToByte(input.Substring(x, 2), 16))
                .ToArray();
            return arr;
        }
        // Converts each ASCII byte to two uppercase hex digits. "AB" becomes "41-42" from
        // BitConverter and then "4142".
        public string GetHexStringFromString(string input)
        {
            byte[] ba = Encoding.ASCII.GetBytes(input);
            var hex = BitConverter.ToString(ba);
            hex = hex.Replace("-", "");
            return hex;
        }

        // Returns the first match of the non-greedy pattern, braces included, so "x{12}y{34}"
        // gives "{12}". Null, empty or match-free input gives an empty string.
        private string ExtractCode(string input)
        {
            var extracted = string.Empty;
            if (string.IsNullOrEmpty(input))
                return extracted;
            try
            {
                Regex rgx = new Regex("{.*?}");
                MatchCollection matches = rgx.Matches(input);

                foreach (Match match in matches)
                {

                }

                if (matches.Count > 0)
                    extracted = matches[0]?.Value;
            }
            catch (Java.Lang.Exception e) { }
            return extracted;
        }

        // Registers HockeyApp crash reporting and metrics on each resume and checks the GPS
        // requirement. NFC dispatch is enabled only when the device has an adapter.
        protected override void Resumed()
        {
            base.Resumed();
            CrashManager.Register(this);
            MetricsManager.Register(Application, "YOUR_HOCKEYAPP_APP_ID");
            HockeyLog.LogLevel = (int)Android.Util.LogPriority.Info;
            ShowEnableGpsDialog();
            if (_nfcAdapter != null)
                EnableNdefExchangeMode();
        }

        // Turns off NFC dispatch, since foreground dispatch must not outlive the resumed state,
        // and stops the GPS service that resume may have started.
        protected override void Paused()
        {
            base.Paused();
            DisableNdefExchangeMode();
            StopService(new Intent(this, typeof(GarrafenGpsService)));
        }

        protected override void FragmentAttached()
        {
        }

        // Treats any non-empty saved Bluetooth printer value as a configured printer.
        public override bool IsPrinterSet()
        {
            var repos = Resolve<LoginSettingsRepository>();
            var settings = repos.GetSettings();
            var printer = settings.BluetoothPrinter;
            return !string.IsNullOrEmpty(printer);
        }

        // Reads only the first record's payload and casts each byte to a char, so every byte maps
        // to a single character without any charset decoding.
        private string GetDataStoredOnTag(NdefMessage message)
        {
            var result = "";
            var content = message.GetRecords()[0].GetPayload();
            content.ForEach(b =>
            {
                result += ((char)b).ToString();
            });

            return result;
        }
        // Does nothing on devices without NFC, leaving _nfcAdapter null so Resumed skips dispatch.
        private void EnableNfcReader()
        {
            _nfcAdapter = NfcAdapter.GetDefaultAdapter(this);
            if (_nfcAdapter == null)
                return;

            //Get the pending mix up Nfc Intent. When you have programmatically activate the Nfc Foreground dispatch system.
            var nfcIntent = new Intent(this, GetType()).AddFlags(ActivityFlags.SingleTop);

            //A PendingIntent object helps you to preform an action on your applications behalf, at a later time.
            _nfcPendingIntent = PendingIntent.GetActivity(this, 0, nfcIntent, 0);


            //IntentFilter was the intent filter which was instantiate by NDEF discovered equivalent to the actionNdefdiscovered
            var nfcDetected = new IntentFilter(NfcAdapter.ActionNdefDiscovered);
            // The tech filter is added next to the NDEF filter so that non-NDEF Mifare cards also
            // reach NewIntent.
            var intentFilterTechDiscovered = new IntentFilter(NfcAdapter.ActionTechDiscovered);
            //Filtering our type.
            try
            {
                // Limits NDEF matching to plain-text records. A rejected MIME type is ignored and
                // the filter is kept.
                nfcDetected.AddDataType("text/plain");
            }
            catch (IntentFilter.MalformedMimeTypeException)
            {
                //It is failed to set the data MIME type of this IntentFilter by the given media type.
            }

            // Foreground dispatch accepts an intent that matches either filter.
            _ndefExchangeFilters = new[] { nfcDetected, intentFilterTechDiscovered };

        }

        // Returns null for actions other than tag-discovered and NDEF-discovered. When the intent
        // has no NDEF extra, it returns one message holding a single empty well-known record.
        private NdefMessage[] GetNdefMessage(Intent intent)
        {
            NdefMessage[] msgs = null;

            var action = intent.Action;

            if (NfcAdapter.ActionTagDiscovered.Equals(action) || NfcAdapter.ActionNdefDiscovered.Equals(action))
            {
                var rawMessages = intent.GetParcelableArrayExtra(NfcAdapter.ExtraNdefMessages);
                if (rawMessages != null)
                {
                    for (var i = 0; i < rawMessages.Length; i++)
                    {
                        msgs = new NdefMessage[rawMessages.Length];
                        // Copies the parcelable array into a typed NdefMessage array of the same
                        // length.
                        Array.Copy(rawMessages, msgs, rawMessages.Length);
                    }
                }
                else
                {
                    var empty = new byte[] { };
                    var record = new NdefRecord(NdefRecord.TnfWellKnown, empty, empty, empty);
                    var msg = new NdefMessage(new[] { record });
                    msgs = new NdefMessage[] { msg };
                }
            }
            return msgs;
        }

        private void EnableNdefExchangeMode()
        {
            try
            {
                var ndef = typeof(Ndef).Name;// I didnt find a constant
                var nfcA = typeof(NfcA).Name;
                // Each inner array is one alternative, so a tag matches if it supports Ndef or
                // NfcA.
                var techListsArray = new string[][] {new[] { ndef }, new[] { nfcA } };

                // Uses the pending intent and filters built in EnableNfcReader. Failures are
                // swallowed, leaving dispatch off.
                _nfcAdapter.EnableForegroundDispatch(this, _nfcPendingIntent, _ndefExchangeFilters, techListsArray);
            }
            catch (Java.Lang.Exception except) { }
        }

        private void DisableNdefExchangeMode()
        {
            try
            {
                // The null-conditional call covers devices without an adapter, and Java exceptions
                // are swallowed.
                _nfcAdapter?.DisableForegroundDispatch(this);
            }
            catch (Java.Lang.Exception except) { }
        }
    }
}

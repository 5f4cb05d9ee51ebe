/*
 * Runs the produce acquisition entry screen for one farmer or cooperative. It fills the commodity,
 * grade, container and acquisition-type spinners from local repositories, reads a stable weight
 * from a paired Bluetooth scale, validates the entry and appends it to a purchase list kept in the
 * App store. CreateChildViews resolves repositories in a UI-thread continuation, then
 * SetupFormFields binds views and PopulateFields wires the spinners, in that order. Weighing runs
 * from WeighButton_Click through a BluetoothChatService to the nested WeighServiceHandler, which
 * samples readings and writes the weight box through static fields shared with the fragment. The
 * floating button calls SetAcquisitionType and Validate, then stores the entry, a running
 * container number and a SingleCommodity lock that keeps later entries on one commodity, grade and
 * type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Garrafen.Core;
using Garrafen.Core.FieldAcquisition;
using Garrafen.Core.Login;
using Garrafen.Core.MasterData;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Core.NFC;
using Garrafen.Core.Routes;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Bluetooth;
using Garrafen.Mobile.Core.GPS;
using Garrafen.Mobile.Core.Settings;
using Garrafen.Mobile.FieldAcquisition;
using Garrafen.Mobile.Services;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Repository;
using Solnoto.Core.Repository.Master.CommodityRepositories;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Repository.Master.EquipmentRepository;
using Solnoto.Core.Utility;
using Mobile.Common;
using Mobile.Common.Core;
using Newtonsoft.Json;
using Exception = System.Exception;
using MobileUser = Garrafen.Core.MasterData.Entities.MobileUser;

namespace Garrafen.Mobile
{
    /// <summary>
    /// The static fields below are shared with the nested WeighServiceHandler and with any other
    /// instance of this fragment, so weigh state is not held per instance.
    /// </summary>
    public class AcquisitionEntryFragment : BaseLoadableFragment<MobileUser>
    {
        private readonly MobileCentre _selectedCentre;
        private readonly MobileCooperative _selectedCooperative;
        private readonly MobileFarmer _selectedFarmer;
        private readonly MobileRoute _selectedRoute;
        /// <summary>
        /// Fixed by the constructor that ran: Farmer when a farmer is given, Cooperative when a
        /// cooperative is. Only the matching supplier field is set and the other stays null.
        /// </summary>
        private readonly SupplierType _supplier;
        /// <summary>
        /// Request code sent with the intent that asks the user to turn Bluetooth on.
        /// </summary>
        private const int REQUEST_ENABLE_BT = 2;
        /// <summary>
        /// Set when Weigh is pressed. Cleared once a stable reading has been handled, or by
        /// ClearControls. While it is true, the handler writes the reading into the weight box and
        /// DoZeroChecking does nothing.
        /// </summary>
        private static bool weighClicked;
        /// <summary>
        /// Set by ClearControls after each added entry. It arms DoZeroChecking, and only a stable
        /// reading of zero or less clears it again.
        /// </summary>
        private static bool addClicked;
        private AppSettingsRepository _settingsRepository;
        /// <summary>
        /// Grades of the current commodity. FilterCommodityGradesByCommodityId replaces this list
        /// only for a non-empty id, and the grade handler indexes it with the spinner position
        /// minus one.
        /// </summary>
        private List<CommodityGrade> commodityGrades;
        private BluetoothAdapter bluetoothAdapter;
        private Spinner _aqusitionTypeSpinner;
        private TextView _commodityGradeLabel;
        private Spinner _commodityGradeSpinner;
        /// <summary>
        /// Held so that the previous grade handler can be removed before a new one is attached.
        /// </summary>
        private EventHandler<AdapterView.ItemSelectedEventArgs> _gradeSelected;
        private ICommodityGradeRepository _commodityGradesRepository;
        /// <summary>
        /// Static so the nested handler can write a scale reading into it.
        /// </summary>
        private static EditText _currentWeightEd;
        private ICommodityRepository _commodityRepository;
        private Spinner _commoditySpinner;
        private EditText _containerNumberEd;
        private IContainerTypeRepository _containerTypeRepository;
        private Database _database;
        private GpsCoordinatesRepository _gpsCoordinatesRepository;
        private IMobileFieldAcquisitionDocumentRepository _localDocumentRepository;
        /// <summary>
        /// The entry being edited. Spinner handlers write into it, and OnFabClicked replaces it
        /// after each add.
        /// </summary>
        private MobileAcquisitionTransactionEntry _mobileFieldAcquisitionDocument;
        /// <summary>
        /// Entries added on this screen, plus entries merged in from the wrapper in the App store.
        /// </summary>
        private List<MobileAcquisitionTransactionEntry> _purchases;
        private AqusitionsPurchaseWrapper _purchasesSummary;
        private IPurchasingClerkRepository _purchasingClerkRepository;
        private Spinner _shippingContainerSpinner;
        /// <summary>
        /// Lock stored in the App store after the first add. Later entries must match its
        /// commodity, grade and acquisition type.
        /// </summary>
        private SingleCommodity _singleCommodity;
        private Button _weighButton;
        private Spinner _weighingContainerSpinner;
        private LinearLayout _weighingLayout;
        /// <summary>
        /// Last stable scale reading, truncated to one decimal. DoZeroChecking compares it with
        /// zero.
        /// </summary>
        public static decimal currentWeightOnScale;
        public TextView _commodityLabel;

        public AcquisitionEntryFragment(MobileRoute selectedRoute, MobileCentre selectedCentre,
            MobileFarmer selectedFarmer)
        {
            // Farmer supplier: _selectedCooperative stays null, so later code branches on
            // _supplier before touching either supplier field.
            _selectedRoute = selectedRoute;
            _selectedCentre = selectedCentre;
            _selectedFarmer = selectedFarmer;
            _supplier = SupplierType.Farmer;
        }

        public AcquisitionEntryFragment(MobileRoute selectedRoute, MobileCentre selectedCentre,
            MobileCooperative selectedCooperative)
        {
            // Cooperative supplier: _selectedFarmer stays null, so the farmer name in the options
            // dictionary of CreateChildViews is empty.
            _selectedRoute = selectedRoute;
            _selectedCentre = selectedCentre;
            _selectedCooperative = selectedCooperative;
            _supplier = SupplierType.Cooperative;
        }

        protected TextView FarmerCodeText;
        private BluetoothChatService _weighService;
        protected TextView _shippingContainerLabel;
        protected TextView _weighingContainerLabel;
        private static EditText _numberOfContainersEditText;
        protected TextView _numberOfContainersLabel;
        protected TextView _containerNumberLabel;
        protected TextView FarmerFullnameText;
        /// <summary>
        /// Scale name from the login settings. It is written on each weigh press and read by the
        /// handler to decide how many readings to sample.
        /// </summary>
        private static string SCALE_TYPE = "";
        /// <summary>
        /// Working copy of the running container number, which is read from the App store and
        /// written back to it.
        /// </summary>
        private int containerNumberCount;
        /// <summary>
        /// Prompt that cannot be cancelled. It is shown while readings above zero keep arriving
        /// after an add.
        /// </summary>
        private AlertDialog _zeroScaleDialog;
        private WeighServiceHandler weighServiceHandler;

        /// <summary>
        /// Reads a setting holding an enable flag, a minimum and a maximum, separated by commas,
        /// such as "true,10kg,500kg". Each bound keeps only its digit characters, giving 10 and
        /// 500, so 8 fails and 250 passes. The weight passes if the setting is missing or empty, if
        /// the flag does not parse as true, or if any exception occurs (for example, fewer than
        /// three parts). The success tuple is built before parsing, so it always carries true and
        /// an empty message.
        /// </summary>
        public Tuple<bool, string> IsWeightWithinLimit(decimal value)
        {
            var result = true;
            var successTuple = new Tuple<bool, string>(result, "");
            try
            {
                var settingEntity = _settingsRepository.GetByKey(SettingsKeys.EnforceTransactionalWeightLimit)?.Value;
                if (string.IsNullOrEmpty(settingEntity))
                    return successTuple;
                var settingEntityParts = settingEntity.Split(',');
                // A flag that does not parse leaves result false, which skips the range check.
                bool.TryParse(settingEntityParts[0], out result);
                decimal minValue;
                decimal.TryParse(new string(settingEntityParts[1].ToCharArray().Where(x => char.IsDigit(x)).ToArray()),
                    out minValue);
                decimal maxValue;
                decimal.TryParse(new string(settingEntityParts[2].ToCharArray().Where(x => char.IsDigit(x)).ToArray()),
                    out maxValue);
                if (result)
                {
                    // Both bounds are inclusive: with 10 and 500, the weights 10 and 500 both
                    // pass.
                    if (value < minValue || value > maxValue)
                    {
                        var validationTuple =
                            new Tuple<bool, string>(false, $"Weight should be between {minValue} and {maxValue}");
                        return validationTuple;
                    }
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
            }

            return successTuple;
        }

        /// <summary>
        /// Stops the scale connection when the fragment pauses and removes any NFC farmer details
        /// held in the App store. A failed removal is ignored.
        /// </summary>
        protected override void Paused()
        {
            _weighService?.Stop();
            try
            {
                App.Remove<FarmerNfcDetails>();
            }
            catch (Exception)
            {
            }
        }

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            // The zero-scale prompt is built before any reading can arrive, because DoZeroChecking
            // shows and dismisses this instance.
            _zeroScaleDialog = new AlertDialog.Builder(Activity).Create();
            // From Android N onward, the dialog is rebuilt with DialogTheme.
            if (AndroidVersion >= BuildVersionCodes.N)
                _zeroScaleDialog = new AlertDialog.Builder(Activity, DialogTheme).Create();
            _zeroScaleDialog.SetTitle("Scale Reading");
            _zeroScaleDialog.SetMessage("Kindly reset the scale to zero before proceeding");
            _zeroScaleDialog.SetCanceledOnTouchOutside(false);
            _zeroScaleDialog.SetButton("Ok", (a, b) => { _zeroScaleDialog.Dismiss(); });
            _zeroScaleDialog.SetCancelable(false);
            // Resolved synchronously so it is ready before SetupContainerDetailVisibility and
            // IsWeightWithinLimit use it in the continuation.
            _settingsRepository = Resolve<AppSettingsRepository>();

            // The first task only lowers the worker thread's priority. The continuation runs on
            // the captured UI synchronization context because it sets the title, touches views and
            // wires spinners.
            Task.Factory.StartNew(() => { Process.SetThreadPriority(ThreadPriority.Background); })
                .ContinueWith(t =>
                {
                    EnableFab();
                    commodityGrades = new List<CommodityGrade>();
                    SetTitle(Resource.String.aquisition);
                    // When a plucking date is in the App store, the generic title is replaced by
                    // one that carries that date as day-month-year.
                    var pluckingDate = App.Get<PluckingDate>();
                    if (pluckingDate != null)
                    {
                        SetTitle(string.Format("Produce Purchase {0}",
                            pluckingDate.DateTime.ToString("dd-MM-yyyy")));
                    }

                    _purchases = new List<MobileAcquisitionTransactionEntry>();
                    // The first entry gets a fresh id and the supplier type. PopulateFields then
                    // adds the clerk, the user and any single-choice defaults.
                    _mobileFieldAcquisitionDocument = new MobileAcquisitionTransactionEntry
                    {
                        Id = Guid.NewGuid(),
                        Supplier = _supplier
                    };
                    _gpsCoordinatesRepository = Resolve<GpsCoordinatesRepository>();
                    _purchasingClerkRepository = Resolve<IPurchasingClerkRepository>();
                    _commodityRepository = Resolve<ICommodityRepository>();
                    _commodityGradesRepository = Resolve<ICommodityGradeRepository>();
                    _containerTypeRepository = Resolve<IContainerTypeRepository>();
                    _localDocumentRepository = Resolve<IMobileFieldAcquisitionDocumentRepository>();
                    _database = Resolve<Database>();

                    SetupFab(Resource.Drawable.ic_add_box);
                    ShowFab();
                    EnableFab();

                    // A SingleCommodity left in the App store by an earlier add restricts which
                    // commodity, grade and type may be chosen here.
                    var singlecommodity = App.Get<SingleCommodity>();
                    if (singlecommodity != null)
                        _singleCommodity = singlecommodity;
                    // Order matters: views must be bound before PopulateFields uses them, and the
                    // repositories above must already be resolved.
                    SetupFormFields(parent);
                    PopulateFields();
                    SetupContainerDetailVisibility();
                    weighServiceHandler = new WeighServiceHandler(this, DoZeroChecking);
                }, TaskScheduler.FromCurrentSynchronizationContext());
            Dictionary<string, string> option = new Dictionary<string, string>();
            var farmer = $"{_selectedFarmer?.FullName}";
            var startTime = DateTime.Now.ToString(CultureInfo.InvariantCulture);
            option.Add("user", User.Username);
            option.Add("Farmer", farmer);
            option.Add("PurchaseStartTime", startTime);
        }

        /// <summary>
        /// Binds the form views. The supplier labels come from an inflated header view added to the
        /// list; the other controls come from the parent layout.
        /// </summary>
        private void SetupFormFields(View parent)
        {
            var headerView = Inflate(Resource.Layout.AcquisitionEntryHeaderView);
            FarmerCodeText = headerView.FindViewById<TextView>(Resource.Id.farmer_code_tv);
            FarmerFullnameText = headerView.FindViewById<TextView>(Resource.Id.farmer_fullname_tv);
            _commodityGradeSpinner = parent.FindViewById<Spinner>(Resource.Id.grade_spinner);
            _shippingContainerSpinner = parent.FindViewById<Spinner>(Resource.Id.shipping_container_spinner);
            _weighingContainerSpinner = parent.FindViewById<Spinner>(Resource.Id.weighing_container_spinner);
            _commoditySpinner = parent.FindViewById<Spinner>(Resource.Id.commodity_spinner);
            _containerNumberEd = parent.FindViewById<EditText>(Resource.Id.container_number_ed);
            _currentWeightEd = parent.FindViewById<EditText>(Resource.Id.edt_current_weight);
            _commodityLabel = parent.FindViewById<TextView>(Resource.Id.commodity_tv);
            _commodityGradeLabel = parent.FindViewById<TextView>(Resource.Id.grade_tv);
            _shippingContainerLabel = parent.FindViewById<TextView>(Resource.Id.shipping_container_tv);
            _weighingContainerLabel = parent.FindViewById<TextView>(Resource.Id.weighing_container_tv);
            _aqusitionTypeSpinner = parent.FindViewById<Spinner>(Resource.Id.spinner_acquisition_type);
            _weighingLayout = parent.FindViewById<LinearLayout>(Resource.Id.weighing_container_layout);
            _numberOfContainersEditText = parent.FindViewById<EditText>(Resource.Id.number_of_containers);
            _numberOfContainersLabel = parent.FindViewById<TextView>(Resource.Id.number_of_containers_label);
            _containerNumberLabel = parent.FindViewById<TextView>(Resource.Id.container_number_lbl);

            AddHeaderView(headerView);
            _weighButton = parent.FindViewById<Button>(Resource.Id.btnWeigh);
            AddWeighButtonClickDelegate();
            // Runs after the weight box is bound, since it sets whether the box can be typed into.
            CheckForManualWightEntry();
        }

        /// <summary>
        /// The weight box stays disabled unless the AllowManualEntryOfWeight setting parses as
        /// true, in any letter case. A missing setting keeps it disabled. An exception, such as one
        /// from a null value, enables it.
        /// </summary>
        private void CheckForManualWightEntry()
        {
            try
            {
                _currentWeightEd.Enabled = false;
                var settingsRepository = Resolve<AppSettingsRepository>();
                var setting = settingsRepository.GetByKey(SettingsKeys.AllowManualEntryOfWeight);
                if (setting != null)
                {
                    var canEnterManually = false;
                    Boolean.TryParse(setting.Value.ToLower(), out canEnterManually);
                    if (canEnterManually)
                        _currentWeightEd.Enabled = true;
                    else
                        _currentWeightEd.Enabled = false;
                }
            }
            catch (Exception)
            {
                _currentWeightEd.Enabled = true;
            }
        }

        private void AddWeighButtonClickDelegate()
        {
            _weighButton.Click += WeighButton_Click;
        }

        /// <summary>
        /// Marks a weigh request so the next stable reading is written to the weight box. It then
        /// makes sure Bluetooth is on and the chat service exists and is started, and connects to
        /// the paired device whose name equals the configured scale.
        /// </summary>
        private void WeighButton_Click(object sender, EventArgs e)
        {
            try
            {
                weighClicked = true;
                bluetoothAdapter = BluetoothAdapter.DefaultAdapter; // get bluetooth adapter
                if (bluetoothAdapter == null)
                {
                    Toast.MakeText(Activity, Resource.String.bt_not_available, ToastLength.Long).Show();
                    return;
                }

                // When Bluetooth is off, the user is asked to turn it on and this press ends
                // without trying a connection.
                if (!bluetoothAdapter.IsEnabled)
                {
                    var enableIntent = new Intent(BluetoothAdapter.ActionRequestEnable);
                    Activity.StartActivityForResult(enableIntent, REQUEST_ENABLE_BT);
                }
                else
                {
                    if (_weighService == null)
                        SetupWeighService();
                    // A service in STATE_NONE is replaced by a new one and started before any
                    // connection is attempted.
                    if (_weighService?.GetState() == BluetoothChatService.ConnectionState.STATE_NONE)
                    {
                        SetupWeighService();
                        _weighService?.Start();
                    }

                    var loginSettingsRepository = Resolve<LoginSettingsRepository>();

                    var defaultWeighingScale = loginSettingsRepository.GetSettings().WeighingScale;
                    // Stored for the handler, which samples more readings for certain scale
                    // models.
                    SCALE_TYPE = defaultWeighingScale;
                    if (!string.IsNullOrEmpty(defaultWeighingScale))
                    {
                        var bluetoothAdapter = BluetoothAdapter.DefaultAdapter;
                        // Devices are matched by exact name, and only among devices that are
                        // already paired.
                        var devices = from d in bluetoothAdapter.BondedDevices
                                      where defaultWeighingScale == d.Name
                                      select d;
                        var firstOrDefault = devices.FirstOrDefault();

                        if (firstOrDefault != null)
                        {
                            // The pressed button stays disabled until the handler finishes a round
                            // of samples or receives a connection message.
                            if (sender is View v)
                                v.Enabled = false;
                            _weighService?.Connect(firstOrDefault);
                        }
                        else
                        {
                            var alert = new AlertDialog.Builder(Activity);
                            if (AndroidVersion >= BuildVersionCodes.N)
                                alert = new AlertDialog.Builder(Activity, DialogTheme);
                            alert.SetTitle(Resource.String.device_not_found);
                            alert.SetMessage(string.Format(Resources.GetString(Resource.String.device_not_found_message),
                                defaultWeighingScale));
                            alert.SetPositiveButton(Resource.String.cancel, (senderAlert, args1) => { });
                            alert.Show();
                        }
                    }
                    else
                    {
                        // With no scale configured, the setup dialog opens instead of a connection
                        // attempt.
                        var weighingScaleSetup = WeighingScale.WeighingScaleSetup.NewInstance(Activity,
                            loginSettingsRepository);
                        weighingScaleSetup.Show(ChildFragmentManager, "WeighingScaleDialogFragment");
                    }
                }
            }
            catch (Java.IO.IOException ex)
            {
                Console.WriteLine(ex);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        public override void OnDestroy()
        {
            // Stops the scale connection before the base teardown runs.
            _weighService?.Stop();
            base.OnDestroy();
        }

        /// <summary>
        /// Called by the handler after each stable reading. It acts only when an add has armed it
        /// (addClicked), the weight box is empty and no weigh is pending. A reading above zero
        /// shows the reset prompt; zero or less hides it and disarms the check. For example, after
        /// an add, a stable 12.3 keeps the prompt up until a stable 0.0 arrives.
        /// </summary>
        private void DoZeroChecking()
        {
            if (!weighClicked)
            {
                var textValue = _currentWeightEd.Text.Trim();
                if (textValue.Equals(string.Empty) && addClicked)
                {
                    if (currentWeightOnScale > 0)
                    {
                        _zeroScaleDialog.Show();
                    }
                    else
                    {
                        if (_zeroScaleDialog.IsShowing)
                            _zeroScaleDialog.Dismiss();
                        addClicked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Each call creates a new handler bound to this fragment and a new service that posts its
        /// messages to that handler.
        /// </summary>
        private void SetupWeighService()
        {
            Log.Debug("AcquisitionEntryFragment", "SetupWeighService()");
            var weighServiceHandler = new WeighServiceHandler(this, DoZeroChecking);
            _weighService = new BluetoothChatService(Activity, weighServiceHandler);
        }

        /// <summary>
        /// Receives the service's messages on the thread where it was created. It assembles scale
        /// text into lines, collects weights as samples and applies a stable weight to the
        /// fragment.
        /// </summary>
        private class WeighServiceHandler : Handler
        {
            private readonly AcquisitionEntryFragment _acquisitionEntryFragment;
            private readonly AlertDialog.Builder _alert;
            private readonly AlertDialog _alertDialog;
            private readonly Action _doCheckForZero;
            private readonly ProgressDialog _progressDialog;
            /// <summary>
            /// Matches a signed number with a decimal point that is not followed by another digit,
            /// sign or point. For example, it finds "+012.35" in "ST,+012.35kg".
            /// </summary>
            private readonly Java.Util.Regex.Pattern _regex;
            /// <summary>
            /// Parsed weights, newest first, because each one is inserted at index 0.
            /// </summary>
            private readonly ArrayList _sampledReaidngs;
            /// <summary>
            /// Text received since the last carriage return.
            /// </summary>
            private string _readBuffer;

            public WeighServiceHandler(AcquisitionEntryFragment acquisitionEntryFragment, Action doCheckForZero)
            {
                _acquisitionEntryFragment = acquisitionEntryFragment;
                _doCheckForZero = doCheckForZero;
                _progressDialog = new ProgressDialog(_acquisitionEntryFragment.Activity) {Indeterminate = true};
                _progressDialog.SetTitle(Resource.String.reading);
                _progressDialog.SetCanceledOnTouchOutside(false);
                _progressDialog.SetCancelable(false);
                _readBuffer = "";
                _regex = Java.Util.Regex.Pattern.Compile("([+-]?\\d*\\.\\d+)(?![-+0-9\\.])");
                _sampledReaidngs = new ArrayList();
                _alert = new AlertDialog.Builder(_acquisitionEntryFragment.Activity);
                if ((int) Build.VERSION.SdkInt >= 24)
                    _alert = new AlertDialog.Builder(_acquisitionEntryFragment.Activity,
                        Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert);
                // The positive button has empty text and only dismisses the dialog. The title and
                // message are set later, when readings are unstable.
                _alert.SetPositiveButton("", (senderAlert, args1) => { _alertDialog.Dismiss(); });
                _alertDialog = _alert.Create();
            }

            public override void HandleMessage(Message msg)
            {
                var what = (BlueToothMessageState) msg.What;
                var b = msg.Data;
                switch (what)
                {
                    case BlueToothMessageState.DeviceName:
                        break;
                    case BlueToothMessageState.StateChange:
                        // Only Arg1 values 3 and 2 give the user feedback; 0 and 1 are ignored.
                        switch (msg.Arg1)
                        {
                            case 0:
                                break;
                            case 1:
                                break;
                            case 3:
                                Toast.MakeText(_acquisitionEntryFragment.Activity, "Reading...",
                                    ToastLength.Short).Show();
                                break;
                            case 2:
                                Toast.MakeText(_acquisitionEntryFragment.Activity,
                                        Resource.String.scale_connection_lost,
                                        ToastLength.Short)
                                    .Show();
                                break;
                        }

                        break;
                    case BlueToothMessageState.Write:
                        var writeBuf = (byte[]) msg.Obj;
                        var writeMessage = new Java.Lang.String(writeBuf);
                        break;
                    case BlueToothMessageState.Read:
                        try
                        {
                            // Five samples are collected normally, and 17 when the scale name
                            // contains either of the two model strings below.
                            var maxReadings = 5;
                            if (SCALE_TYPE.Contains("BTM0102C2P") || SCALE_TYPE.Contains("A969877"))
                                maxReadings = 17;
                            // Samples are gathered until the limit is reached. The next Read
                            // message triggers evaluation instead, and its own bytes are not read.
                            if (_sampledReaidngs.Count < maxReadings)
                            {
                                var readBuf = (byte[]) msg.Obj;
                                // Only the first Arg1 bytes of the buffer hold received data.
                                var readChunk = new Java.Lang.String(readBuf, 0, msg.Arg1);
                                _readBuffer += readChunk;

                                // A carriage return ends a reading. The first number matched in
                                // the buffer becomes a sample, and the buffer is reset whether or
                                // not a number was found.
                                if (readChunk.Contains("\r"))
                                {
                                    var m = _regex.Matcher(_readBuffer);
                                    if (m.Find())
                                    {
                                        var value = m.Group();
                                        Console.WriteLine("------------------" + value + "-------------------------");
                                        decimal weight;
                                        // Text that fails to parse yields 0, and that 0 is still
                                        // added as a sample.
                                        decimal.TryParse(value, out weight);
                                        _sampledReaidngs.Insert(0, weight);
                                    }

                                    _readBuffer = "";
                                }
                            }
                            else
                            {
                                // Stability is judged on the newest two samples, or the newest
                                // five for the 17-sample scales. For example, 12.37 and 12.37
                                // count as stable, while 12.37 and 12.38 do not.
                                var sampledReaidng = _sampledReaidngs.GetRange(0, 2);
                                if (maxReadings == 17)
                                    sampledReaidng = _sampledReaidngs.GetRange(0, 5);
                                var isConsistent = AreSampleReadingsConsistent(sampledReaidng);
                                if (isConsistent)
                                {
                                    var val = (decimal) sampledReaidng[0];
                                    // Drops the digits after the first decimal place: 12.37 % 0.1
                                    // is 0.07, which leaves 12.30, shown as "12.3".
                                    var tenthsToMillis = val % 0.1M;
                                    var valueToDisplay = val - tenthsToMillis;

                                    currentWeightOnScale = valueToDisplay;
                                    // The zero check runs on every stable reading, even when no
                                    // weigh was requested.
                                    _doCheckForZero();

                                    // Only a requested weigh fills the box, and only when the
                                    // reading is within the configured limits. Otherwise a toast
                                    // shows the limit message.
                                    if (weighClicked)
                                    {
                                        var result = _acquisitionEntryFragment.IsWeightWithinLimit(valueToDisplay);
                                        if (result.Item1)
                                            _currentWeightEd.Text = $"{valueToDisplay:0.#}";
                                        else
                                            Toast.MakeText(_acquisitionEntryFragment.App.ApplicationContext,
                                                    result.Item2, ToastLength.Short)
                                                .Show();

                                        weighClicked = false;
                                        if (_alertDialog.IsShowing)
                                            _alertDialog.Dismiss();
                                    }
                                }
                                else
                                {
                                    // Unstable readings warn only when a weigh is pending. In
                                    // either case the samples are cleared below and a new round
                                    // starts.
                                    if (weighClicked)
                                    {
                                        _alertDialog.SetTitle(Resource.String.unstable_weigh_readings);
                                        _alertDialog.SetMessage("Wait for scale to stabilize");
                                        if (!_alertDialog.IsShowing)
                                            _alertDialog.Show();
                                    }
                                }

                                // Runs after every evaluation, stable or not, so the button
                                // pressed in WeighButton_Click becomes usable again.
                                _sampledReaidngs.Clear();
                                _progressDialog.Dismiss();
                                _acquisitionEntryFragment._weighButton.Enabled = true;
                            }
                        }
                        catch (Exception exc)
                        {
                            // An error while reading also re-enables the weigh button, so the user
                            // can retry.
                            _acquisitionEntryFragment._weighButton.Enabled = true;
                            Console.WriteLine(exc);
                        }

                        break;
                    case BlueToothMessageState.DeviceConnected:
                        // The "toast" text decides whether the progress dialog closes. The weigh
                        // button is re-enabled for any such message.
                        var error = msg.Data.GetString("toast");
                        if (error.Equals("Device connection ended"))
                        {
                            _progressDialog.Dismiss();
                        }

                        _acquisitionEntryFragment._weighButton.Enabled = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Readings count as stable only when every sample is identical, meaning the maximum equals
        /// the minimum. Callers pass two or five samples, so Max and Min never see an empty list.
        /// </summary>
        private static bool AreSampleReadingsConsistent(ArrayList sample)
        {
            var max = sample.Cast<decimal>().Max();
            var min = sample.Cast<decimal>().Min();
            return max.CompareTo(min) == 0;
        }

        /// <summary>
        /// Fills in the supplier name and wires the type, commodity, grade and container spinners.
        /// A list with more than one item gets a leading "-- Select --", so its handler skips
        /// position 0 and indexes the list with the position minus one. A list with a single item
        /// hides its spinner and writes that item to the entry at once.
        /// </summary>
        private void PopulateFields()
        {
            FarmerCodeText.Text = string.Empty;
            if (_supplier == SupplierType.Farmer)
                FarmerFullnameText.Text = _selectedFarmer.FullName;
            if (_supplier == SupplierType.Cooperative)
                FarmerFullnameText.Text = _selectedCooperative.Name;
            

            var aquisitionTypeOptions = new List<string>
            {
                "Purchase",
                "Storage"
            };

            // Position 0 is Purchase, and position 1, "Storage", maps to StoreOnBehalfOf.
            var adapter2 = new ArrayAdapter<string>(Context, Resource.Layout.CommodityTextView, aquisitionTypeOptions);
            _aqusitionTypeSpinner.Adapter = adapter2;
            _aqusitionTypeSpinner.ItemSelected += (sender, e) =>
            {
                var aqtype = AcquisitionType.None;
                switch (e.Position)
                {
                    case 0:
                        // When a lock holds a different type, the choice is refused and the
                        // entry's type is set to None, which Validate rejects.
                        if (_singleCommodity != null)
                        {
                            if (_singleCommodity.AcquisitionType != AcquisitionType.Purchase)
                            {
                                Toast.MakeText(Activity,
                                        "Kindly complete the current purchase before changing the AcquisitionType",
                                        ToastLength.Long).Show();
                                _mobileFieldAcquisitionDocument.AcquisitionType = AcquisitionType.None;
                                return;
                            }

                            _singleCommodity.AcquisitionType = AcquisitionType.Purchase;
                        }

                        _mobileFieldAcquisitionDocument.AcquisitionType = AcquisitionType.Purchase;
                        break;
                    case 1:
                        if (_singleCommodity != null)
                        {
                            if (_singleCommodity.AcquisitionType != AcquisitionType.StoreOnBehalfOf)
                            {
                                Toast.MakeText(Activity,
                                        "Kinly complete the current purchase before changing the AcquisitionType",
                                        ToastLength.Long).Show();
                                _mobileFieldAcquisitionDocument.AcquisitionType = AcquisitionType.None;
                                return;
                            }

                            _singleCommodity.AcquisitionType = AcquisitionType.StoreOnBehalfOf;
                        }

                        _mobileFieldAcquisitionDocument.AcquisitionType = AcquisitionType.StoreOnBehalfOf;
                        break;
                }
            };

            // If nothing new is selected, the current position still sets the type.
            _aqusitionTypeSpinner.NothingSelected += (a, b) =>
            {
                switch (_aqusitionTypeSpinner.SelectedItemPosition)
                {
                    case 0:
                        _mobileFieldAcquisitionDocument.AcquisitionType = AcquisitionType.Purchase;
                        break;
                    case 1:
                        _mobileFieldAcquisitionDocument.AcquisitionType = AcquisitionType.StoreOnBehalfOf;
                        break;
                }
            };

            var commodities = _commodityRepository.GetAll().ToList();
            var commodityOptions = commodities.Select(c => c.Name).ToList();
            // For example, commodities A and B give the options "-- Select --", A and B; position
            // 2 then selects B.
            if (commodities.Count > 1)
                commodityOptions.Insert(0, "-- Select --");

            var adapter = new ArrayAdapter<string>(Context, Resource.Layout.CommodityTextView, commodityOptions);

            _commoditySpinner.Adapter = adapter;

            // With one commodity, the spinner is hidden and its only item is taken directly, which
            // also loads that commodity's grades.
            if (commodities.Count == 1)
            {
                _commoditySpinner.Visibility = ViewStates.Gone;
                _mobileFieldAcquisitionDocument.Commodity =
                    (MobileCommodity) commodities[_commoditySpinner.SelectedItemPosition];
                FilterCommodityGradesByCommodityId(_mobileFieldAcquisitionDocument.Commodity.Id);
                _commodityLabel.Visibility = ViewStates.Gone;
            }
            else
            {
                _commoditySpinner.Visibility = ViewStates.Visible;
                _commodityLabel.Visibility = ViewStates.Visible;
            }

            _commoditySpinner.ItemSelected += (sender, e) =>
            {
                var spinner = (Spinner) sender;
                if (_commoditySpinner.SelectedItemPosition == 0) return;
                var selectedcommodity = commodities[e.Position - 1];
                // Choosing a commodity other than the locked one resets the spinner to the
                // placeholder and clears the entry's commodity, so Validate fails until the locked
                // commodity is picked.
                if (_singleCommodity != null
                    && selectedcommodity.Id != _singleCommodity.CommodityId)
                {
                    var oldCommodity = commodities.FirstOrDefault(c => c.Id == _singleCommodity.CommodityId);
                    var oldindex = commodities.IndexOf(oldCommodity);
                    _commoditySpinner.SetSelection(0);
                    Toast.MakeText(Activity,
                            "Kindly complete the purchase of one commodity before choosing another",
                            ToastLength.Long)
                        .Show();
                    _mobileFieldAcquisitionDocument.Commodity = null;
                    return;
                }

                _mobileFieldAcquisitionDocument.Commodity = (MobileCommodity) commodities[e.Position - 1];
                FilterCommodityGradesByCommodityId(_mobileFieldAcquisitionDocument.Commodity.Id);
            };

            // Grades are loaded here for the single-commodity case. With several commodities or
            // none, the id stays empty and the grade list is left as it was.
            var commodityId = Guid.Empty;
            if (commodities.Any() && commodities.Count == 1)
                commodityId = commodities.First().Id;
            FilterCommodityGradesByCommodityId(commodityId);

            var allShippingContainers = _containerTypeRepository.GetAll().ToList();
            // Shipping containers are the container types whose usages include ShippingContainer.
            // Weighing containers are filtered the same way further down.
            var shippingContainers = allShippingContainers.Where(o => o.ContainerUsages.Select(p => p.Usage)
                .ToList().Contains(ContainerUseType.ShippingContainer)).ToList();
            var shippingContainerOptions = shippingContainers.Select(c => c.Name).ToList();
            if (shippingContainers.Count > 1)
                shippingContainerOptions.Insert(0, "-- Select --");

            var shippingAdapter = new ArrayAdapter<string>(Context, Resource.Layout.CommodityTextView,
                shippingContainerOptions);

            _shippingContainerSpinner.Adapter = shippingAdapter;

            _shippingContainerSpinner.ItemSelected += (a, b) =>
            {
                if (_shippingContainerSpinner.SelectedItemPosition == 0) return;
                _mobileFieldAcquisitionDocument.ShippingContainerName =
                    shippingContainers[_shippingContainerSpinner.SelectedItemPosition - 1].Name;
                _mobileFieldAcquisitionDocument.ShippingContainerTypeId =
                    shippingContainers[_shippingContainerSpinner.SelectedItemPosition - 1].Id;
                _mobileFieldAcquisitionDocument.ShippingContainerWeight =
                    shippingContainers[_shippingContainerSpinner.SelectedItemPosition - 1].TareWeight.Value;
            };

            // A sole shipping container is applied at once, tare weight included, and its spinner
            // and label are hidden.
            if (shippingContainers.Count == 1)
            {
                var firstShippingContainer = shippingContainers.FirstOrDefault();
                _shippingContainerSpinner.Visibility = ViewStates.Gone;
                _shippingContainerLabel.Visibility = ViewStates.Gone;
                _mobileFieldAcquisitionDocument.ShippingContainerName = firstShippingContainer.Name;
                _mobileFieldAcquisitionDocument.ShippingContainerTypeId = firstShippingContainer.Id;
                _mobileFieldAcquisitionDocument.ShippingContainerWeight = firstShippingContainer.TareWeight.Value;
            }

            var allWeighingContainers = _containerTypeRepository.GetAll().ToList();
            var weighingContainers = allWeighingContainers.Where(o => o.ContainerUsages.Select(p => p.Usage)
                .ToList().Contains(ContainerUseType.WeighingContainer)).ToList();
            var weighingContainerOptions = weighingContainers.Select(c => c.Name).ToList();
            if (weighingContainers.Count > 1)
                weighingContainerOptions.Insert(0, "-- Select --");

            var weighingAdapter = new ArrayAdapter<string>(Context, Resource.Layout.CommodityTextView,
                weighingContainerOptions);

            _weighingContainerSpinner.Adapter = weighingAdapter;

            _weighingContainerSpinner.ItemSelected += (a, b) =>
            {
                if (_weighingContainerSpinner.SelectedItemPosition == 0) return;
                _mobileFieldAcquisitionDocument.WeighingContainerType =
                    (MobileContainerType) weighingContainers[_weighingContainerSpinner.SelectedItemPosition - 1];
                _mobileFieldAcquisitionDocument.WeighingContainerTypeId =
                    weighingContainers[_weighingContainerSpinner.SelectedItemPosition - 1].Id;
            };

            // The weighing layout is hidden only when both kinds of container have a single
            // choice.
            if (shippingContainers.Count == 1 && weighingContainers.Count == 1)
            {
                _weighingLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                _weighingLayout.Visibility = ViewStates.Visible;
            }

            // The clerk and user are set on the first entry, and OnFabClicked carries them over to
            // each later entry.
            var purchasingClerk =
                _purchasingClerkRepository.GetByUserId(_database, User.Id);
            _mobileFieldAcquisitionDocument.PurchasingClerk = (MobilePurchasingClerk) purchasingClerk;
            _mobileFieldAcquisitionDocument.User = User;

            if (weighingContainers.Count == 1)
            {
                var o = weighingContainers.FirstOrDefault();
                _mobileFieldAcquisitionDocument.WeighingContainerType = (MobileContainerType) o;
                _mobileFieldAcquisitionDocument.WeighingContainerTypeId = o.Id;
                _weighingContainerSpinner.Visibility = ViewStates.Gone;
                _weighingContainerLabel.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Shows the container number field and the number-of-containers field only when their
        /// settings parse as true, in any letter case. A missing, empty or other value hides them.
        /// </summary>
        private void SetupContainerDetailVisibility()
        {
            var enableContainerNumber =
                _settingsRepository.GetByKey(SettingsKeys.EnableContainerNumberField)?.Value;
            if (string.IsNullOrEmpty(enableContainerNumber))
            {
                _containerNumberEd.Visibility = ViewStates.Gone;
                _containerNumberLabel.Visibility = ViewStates.Gone;
            }
            else
            {
                var boolValue = false;
                Boolean.TryParse(enableContainerNumber, out boolValue);
                if (boolValue)
                {
                    _containerNumberEd.Visibility = ViewStates.Visible;
                    _containerNumberLabel.Visibility = ViewStates.Visible;
                }
                else
                {
                    _containerNumberEd.Visibility = ViewStates.Gone;
                    _containerNumberLabel.Visibility = ViewStates.Gone;
                }
            }

            var enableNumberOfContainers =
                _settingsRepository.GetByKey(SettingsKeys.EnableNumberOfContainersField)?.Value;
            if (string.IsNullOrEmpty(enableNumberOfContainers))
            {
                _numberOfContainersLabel.Visibility = ViewStates.Gone;
                _numberOfContainersEditText.Visibility = ViewStates.Gone;
            }
            else
            {
                var boolValue = false;
                Boolean.TryParse(enableNumberOfContainers, out boolValue);
                if (boolValue)
                {
                    _numberOfContainersLabel.Visibility = ViewStates.Visible;
                    _numberOfContainersEditText.Visibility = ViewStates.Visible;
                }
                else
                {
                    _numberOfContainersLabel.Visibility = ViewStates.Gone;
                    _numberOfContainersEditText.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Rebuilds the grade spinner for one commodity. An empty id keeps the current grade list.
        /// More than one grade adds a placeholder and shows the spinner. Exactly one grade hides
        /// the spinner and sets that grade on the entry. No grades leave an empty spinner with its
        /// visibility unchanged.
        /// </summary>
        private void FilterCommodityGradesByCommodityId(Guid commodityId)
        {
            var grades = _commodityGradesRepository.GetAll();
            if (commodityId != Guid.Empty)
                commodityGrades = grades.Where(o => o.Commodity.Id == commodityId).ToList();
            var grdeOptions = commodityGrades.Select(c => c.Name).ToList();
            if (commodityGrades.Count > 1)
            {
                grdeOptions.Insert(0, "-- Select --");
                _commodityGradeLabel.Visibility = ViewStates.Visible;
                _commodityGradeSpinner.Visibility = ViewStates.Visible;
            }

            var gradesAdapter = new ArrayAdapter<string>(Context, Resource.Layout.CommodityTextView, grdeOptions);

            _commodityGradeSpinner.Adapter = gradesAdapter;

            if (commodityGrades.Count == 1)
            {
                _commodityGradeSpinner.Visibility = ViewStates.Gone;
                _mobileFieldAcquisitionDocument.CommodityGrade = (MobileCommodityGrade) commodityGrades.ElementAt(0);
                _commodityGradeLabel.Visibility = ViewStates.Gone;
            }

            // The handler of an earlier call is taken off, so a grade is handled once.
            _commodityGradeSpinner.ItemSelected -= _gradeSelected;
            _commodityGradeSpinner.ItemSelected += _gradeSelected = (sender, e) =>
            {
                if (e.Position == 0)
                    return;
                var spinner = (Spinner) sender;
                var index = e.Position;



                Console.WriteLine("The position is: " + e.Position + "and size is" + commodityGrades.Count);
                // Subtracting one skips the placeholder, so position 1 selects the first grade.
                var commodityGradesTemp = commodityGrades.ElementAt(index - 1);
                // A grade other than the locked one is refused and the spinner returns to the
                // placeholder. The entry keeps whatever grade it already had.
                if (_singleCommodity != null && _singleCommodity.CommoditygradeId != commodityGradesTemp.Id)
                {
                    var oldGrade = commodityGrades.FirstOrDefault(g => g.Id == _singleCommodity.CommoditygradeId);
                    Toast.MakeText(Activity,
                            "Kindly complete the purchase of one commodity grade before choosing another",
                            ToastLength.Long)
                        .Show();
                    _commodityGradeSpinner.SetSelection(0);
                    return;
                }

                _mobileFieldAcquisitionDocument.CommodityGrade = (MobileCommodityGrade) commodityGradesTemp;
            };
        }

        /// <summary>
        /// Sets the entry's type from the spinner position just before validation. Position 0 gives
        /// Purchase without a lock, and the lock's own type with one. Position 1 gives
        /// StoreOnBehalfOf without a lock; with a lock, it keeps StoreOnBehalfOf if the entry
        /// already has it and otherwise takes the lock's type.
        /// </summary>
        private void SetAcquisitionType(int position)
        {
            switch (position)
            {
                case 0:
                    if (_singleCommodity != null)
                        _mobileFieldAcquisitionDocument.AcquisitionType = _singleCommodity.AcquisitionType !=
                                                                          AcquisitionType.Purchase
                            ? _singleCommodity.AcquisitionType
                            : AcquisitionType.Purchase;
                    else
                        _mobileFieldAcquisitionDocument.AcquisitionType = AcquisitionType.Purchase;
                    break;
                case 1:
                    if (_singleCommodity != null)
                        _mobileFieldAcquisitionDocument.AcquisitionType =
                            _mobileFieldAcquisitionDocument.AcquisitionType != AcquisitionType.StoreOnBehalfOf
                                ? _singleCommodity.AcquisitionType
                                : AcquisitionType.StoreOnBehalfOf;
                    else
                        _mobileFieldAcquisitionDocument.AcquisitionType = AcquisitionType.StoreOnBehalfOf;
                    break;
            }
        }

        /// <summary>
        /// Resets the form after an add. The spinners return to position 0, which is the
        /// placeholder wherever one exists. Setting addClicked arms the zero check, so the scale
        /// must come back to zero.
        /// </summary>
        private void ClearControls()
        {
            _containerNumberEd.Text = string.Empty;
            _commodityGradeSpinner.SetSelection(0);
            _shippingContainerSpinner.SetSelection(0);
            _weighingContainerSpinner.SetSelection(0);
            _commoditySpinner.SetSelection(0);
            _currentWeightEd.Text = string.Empty;
            weighClicked = false;
            addClicked = true;
        }

        /// <summary>
        /// Runs its checks in order and stops at the first failure: the weight must be present and
        /// within limits, the type must not be None, then the commodity, grade, shipping container
        /// and weighing container must be set, and the weight must be positive and above the
        /// container tare.
        /// </summary>
        public override bool Validate()
        {
            if (string.IsNullOrEmpty(_currentWeightEd.Text))
            {
                _currentWeightEd.Error = "Invalid weight";
                return false;
            }

            decimal enteredWeigt;
            // Text that does not parse gives 0 here, and that 0 is what the limit check sees.
            decimal.TryParse(_currentWeightEd.Text, out enteredWeigt);
            var enforce = IsWeightWithinLimit(enteredWeigt);
            if (!enforce.Item1)
            {
                Toast.MakeText(Activity, enforce.Item2, ToastLength.Long).Show();
                _currentWeightEd.Error = "Invalid weight";
                return false;
            }

            if (_mobileFieldAcquisitionDocument.AcquisitionType == AcquisitionType.None)
            {
                Toast.MakeText(Activity, "Please select a valid Aquisition type", ToastLength.Short).Show();
                return false;
            }

            // Single-choice defaults are applied again because the entry created after each add
            // carries only its id, supplier, clerk and user, and hidden spinners never fire their
            // handlers.
            var commodities = _commodityRepository.GetAll().ToList();

            if (commodities.Count == 1)
            {
                _mobileFieldAcquisitionDocument.Commodity = (MobileCommodity) commodities.FirstOrDefault();
                FilterCommodityGradesByCommodityId(commodities.First().Id);
            }

            var allShippingContainers = _containerTypeRepository.GetAll().ToList();
            var shippingContainers = allShippingContainers.Where(o => o.ContainerUsages.Select(p => p.Usage)
                .ToList().Contains(ContainerUseType.ShippingContainer)).ToList();

            if (shippingContainers.Count == 1)
            {
                var firstShippingContainer = shippingContainers.FirstOrDefault();
                _mobileFieldAcquisitionDocument.ShippingContainerName = firstShippingContainer.Name;
                _mobileFieldAcquisitionDocument.ShippingContainerTypeId = firstShippingContainer.Id;
                _mobileFieldAcquisitionDocument.ShippingContainerWeight = firstShippingContainer.TareWeight.Value;
            }

            // Weighing containers are drawn from the same full list of container types as the
            // shipping containers.
            var weighingContainers = allShippingContainers.Where(o => o.ContainerUsages.Select(p => p.Usage)
                .ToList().Contains(ContainerUseType.WeighingContainer)).ToList();

            if (weighingContainers.Count == 1)
            {
                var o = weighingContainers.FirstOrDefault();
                _mobileFieldAcquisitionDocument.WeighingContainerType = (MobileContainerType) o;
                _mobileFieldAcquisitionDocument.WeighingContainerTypeId = o.Id;
            }

            if (_mobileFieldAcquisitionDocument.Commodity == null)
            {
                Toast.MakeText(Activity, "Please select a commodity", ToastLength.Short).Show();
                return false;
            }

            if (_mobileFieldAcquisitionDocument.CommodityGrade == null)
            {
                Toast.MakeText(Activity, "Please select a grade", ToastLength.Short).Show();
                return false;
            }

            if (string.IsNullOrEmpty(_mobileFieldAcquisitionDocument.ShippingContainerName))
            {
                Toast.MakeText(Activity, "Please select a shipping container", ToastLength.Short).Show();
                return false;
            }

            if (_mobileFieldAcquisitionDocument.WeighingContainerType == null)
            {
                Toast.MakeText(Activity, "Please select a weighing container", ToastLength.Short).Show();
                return false;
            }

            var enteredWeight = decimal.Parse(_currentWeightEd.Text);
            if (enteredWeight <= 0)
            {
                _currentWeightEd.Error = "Invalid weight";
                return false;
            }

            // The Value of the weighing container type is compared as its tare. For example, a
            // tare of 0.5 with a gross of 12.37 passes, while a tare of 13 fails.
            var containerTareWeight = _mobileFieldAcquisitionDocument.WeighingContainerType.Value;
            if (containerTareWeight >= enteredWeight)
            {
                _currentWeightEd.Error = "Container weight cannot be greater than gross weight";
                return false;
            }

            var fullWeight = enteredWeight;
            // The stored weight is truncated to one decimal: 12.37 × 10 is 123.7, which floors to
            // 123, giving 12.3.
            var truncateFullWeight = Math.Floor(fullWeight * 10) / 10;
            _mobileFieldAcquisitionDocument.Weight = truncateFullWeight;
            return true;
        }

        /// <summary>
        /// Adds the current entry: it sets the type, validates, computes the tare, stamps location
        /// and route details and assigns a container number. It then appends the entry to the
        /// purchase list stored in the App store, starts a fresh entry and clears the form. Any
        /// exception is logged and the entry is not stored.
        /// </summary>
        protected override void OnFabClicked()
        {
            try
            {
                SetAcquisitionType(_aqusitionTypeSpinner.SelectedItemPosition);
                if (!Validate())
                    return;

                // The number of containers defaults to 1. A value that does not parse gives 0,
                // which keeps the single shipping tare and leaves NumberOfContainers as it was.
                var containerCount = Decimal.One;
                if (!string.IsNullOrEmpty(_numberOfContainersEditText?.Text))
                {
                    Decimal.TryParse(_numberOfContainersEditText.Text, out containerCount);
                }

                _mobileFieldAcquisitionDocument.TareWeight = _mobileFieldAcquisitionDocument.ShippingContainerWeight;
                // For example, a shipping tare of 0.4 with 3 containers gives a tare of 1.2. A
                // fractional count is truncated when stored as an integer.
                if (containerCount > 0)
                {
                    _mobileFieldAcquisitionDocument.TareWeight =
                        _mobileFieldAcquisitionDocument.ShippingContainerWeight * containerCount;
                    _mobileFieldAcquisitionDocument.NumberOfContainers = (int) containerCount;
                }

                // The coordinates are read once here and applied to both the new entry and any
                // merged entries.
                var longitude = _gpsCoordinatesRepository.GetCoordinates().Longitude;
                var latitude = _gpsCoordinatesRepository.GetCoordinates().Latitude;

                // Entries already in the App store wrapper are merged in by id, so they are not
                // duplicated in _purchases. Merged entries get the current coordinates.
                var ss = App.Get<AqusitionsPurchaseWrapper>();
                if (ss != null)
                {
                    var acqList = ss.MobileAcquisitionTransactionWrap.ToList();
                    acqList.ForEach(e =>
                    {
                        if (!_purchases.Select(i => i.Id).Contains(e.Id))
                        {
                            e.Longitude = longitude;
                            e.Latitude = latitude;
                            _purchases.Add(e);
                        }
                    });
                }

                _mobileFieldAcquisitionDocument.Centre = _selectedCentre;
                _mobileFieldAcquisitionDocument.Longitude = longitude;
                _mobileFieldAcquisitionDocument.Latitude = latitude;
                if (_supplier == SupplierType.Farmer)
                    _mobileFieldAcquisitionDocument.Farmer = _selectedFarmer;
                if (_supplier == SupplierType.Cooperative)
                    _mobileFieldAcquisitionDocument.Cooperative = _selectedCooperative;                
                _mobileFieldAcquisitionDocument.Route = _selectedRoute;
                _mobileFieldAcquisitionDocument.ContainerNumber = string.IsNullOrEmpty(_containerNumberEd.Text)
                    ? string.Empty
                    : _containerNumberEd.Text;
                _mobileFieldAcquisitionDocument.MobileFieldAcquisitionDocumentStatus =
                    MobileFieldAcquisitionDocumentStatus.New;
                // The screen offers no payment choice: a purchase is paid in cash, storage has none.
                _mobileFieldAcquisitionDocument.AcquisitionPurchaseType =
                    _mobileFieldAcquisitionDocument.AcquisitionType == AcquisitionType.Purchase
                        ? AcquisitionPurchaseType.Cash
                        : AcquisitionPurchaseType.None;

                // The lock is created from the first added entry only. Later entries are held to
                // it by the spinner handlers and by SetAcquisitionType.
                if (_singleCommodity == null)
                {
                    _singleCommodity = new SingleCommodity
                    {
                        CommodityId = _mobileFieldAcquisitionDocument.Commodity.Id,
                        CommoditygradeId = _mobileFieldAcquisitionDocument.CommodityGrade.Id,
                        AcquisitionType = _mobileFieldAcquisitionDocument.AcquisitionType
                    };
                }

                // A blank container number is replaced by the running counter from the App store,
                // which is then incremented and stored back. For example, a counter of 4 gives the
                // number "4" and stores 5.
                containerNumberCount = App.Get<int>();
                if (string.IsNullOrEmpty(_mobileFieldAcquisitionDocument.ContainerNumber.Trim()))
                    _mobileFieldAcquisitionDocument.ContainerNumber = containerNumberCount.ToString();
                containerNumberCount++;
                App.Put(containerNumberCount, typeof(int));
                // The whole list is wrapped again and stored, so the next merge and any reader of
                // the wrapper see every entry.
                _purchases.Add(_mobileFieldAcquisitionDocument);
                _purchasesSummary = new AqusitionsPurchaseWrapper(_purchases);
                App.Put(_purchasesSummary, typeof(AqusitionsPurchaseWrapper));
                Toast.MakeText(Activity, "Acquisition Added", ToastLength.Short).Show();
                // A new entry object is needed because the previous one is now held in _purchases;
                // it keeps the clerk and user that population set on the first one.
                _mobileFieldAcquisitionDocument = new MobileAcquisitionTransactionEntry
                {
                    Id = Guid.NewGuid(),
                    Supplier = _supplier,
                    PurchasingClerk = _mobileFieldAcquisitionDocument.PurchasingClerk,
                    User = User
                };
                // Stored in the App store so that a later instance reads it during setup and
                // applies the same restriction.
                App.Put(_singleCommodity, typeof(SingleCommodity));
                // The form is cleared only after the entry and lock are stored, which also arms
                // the zero check.
                ClearControls();
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
            }
        }

        public override bool OnBackPressed()
        {
            // Back always returns to the centre list and reports the press as handled.
            Activity.Show(typeof(Centres.CentreFragment));
            return true;
        }

        public override void OnDetach()
        {
            // Stops both this fragment's scale service and the activity's weigh service. Failures
            // are logged so that detaching still completes.
            try
            {
                _weighService?.Stop();
                Activity.StopWeighService();
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
            }

            base.OnDetach();
        }

        public override void OnDestroyView()
        {
            // Stops the activity's Bluetooth and weigh services when the view goes away. Failures
            // are logged so the base teardown still runs.
            try
            {
                Activity?.BaseBlueToothService?.Stop();
                Activity?.StopWeighService();
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
            }

            base.OnDestroyView();
        }
    }
}

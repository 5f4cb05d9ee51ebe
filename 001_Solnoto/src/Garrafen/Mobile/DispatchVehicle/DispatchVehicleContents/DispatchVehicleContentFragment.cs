/*
 * Shows what a vehicle is carrying: its loadings grouped by centre and its unloadings by
 * commodity. The floating button saves the dispatch, starts the upload service and prints a
 * dispatch report. CreateChildViews needs a VehicleSummary in the App store and returns to the
 * routes screen when there is none. SetupViews fills the dispatch list, loading summaries and
 * unloadings, and Dispatch and Print both read these, so SetupViews must run before the button is
 * pressed. OnFabClicked runs Dispatch, and only when it succeeds shows the result dialog and
 * prints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core;
using Garrafen.Core.Dispatch;
using Garrafen.Core.LoadVehicle;
using Garrafen.Core.Login;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Core.Reports.DispatchReports;
using Garrafen.Core.Reports.Receipts;
using Garrafen.Core.Storage;
using Garrafen.Core.VehicleLoadingUnloading;
using Garrafen.Mobile.Core.Envelopes;
using Garrafen.Mobile.FieldAcquisition;
using Garrafen.Mobile.Routes;
using Garrafen.Mobile.Sync.Outgoing;
using Garrafen.Mobile.Util.Printers;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Mobile.Common;
using Mobile.Common.Core;
using Newtonsoft.Json;
using static System.String;
using static Mobile.Common.Util.MonthUtil;
using HockeyApp;

namespace Garrafen.Mobile.DispatchVehicle.DispatchVehicleContents
{
    internal class DispatchVehicleContentFragment : BaseFragment<MobileUser>
    {
        private IMobileCommandEnvelopeRepository _commandEnvelope;
        /// <summary>
        /// Dispatch rows sorted by centre. The first row of each centre is flagged as a title.
        /// These rows feed the list, the saved aggregate summary and the printed report.
        /// </summary>
        private List<LoadingSummary> _dispatchList;
        private DispatchReportDto _dispatchReport;
        private DispatchVehicleContentListAdapter _listAdapter;
        private ListView _loadedItemsListView;
        private ListView _unloadedItemsListView;
        private List<MobileVehicleLoadingDocument> _loadingdocuments;
        private TextView _netWeightText;
        private IVehicleProcessingHelper _processingHelper;
        private IPurchasingClerkRepository _purchasingClerkRepository;
        /// <summary>
        /// Unloadings for the vehicle. This is never null after SetupViews.
        /// </summary>
        private List<UnloadingSummary> _unloadings;
        private List<VehicleLoadSummary> _vehicleLoadSummaries;
        private VehicleLoadSummaryRepository _vehicleLoadSummaryRepository;
        private MobileVehicleLoadingDocument document;

        public DispatchVehicleContentFragment() : base(true)
        {
        }

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            _listAdapter = new DispatchVehicleContentListAdapter(Activity);
            _processingHelper = Resolve<IVehicleProcessingHelper>();
            // The header carries the net weight text, which is set from the VehicleSummary's
            // current net weight.
            var headerView = Inflate(Resource.Layout.header_dispatch);
            _netWeightText = headerView.FindViewById<TextView>(Resource.Id.netWeightTextView);
            AddHeaderView(headerView);

            _vehicleLoadSummaryRepository = Resolve<VehicleLoadSummaryRepository>();

            var summary = App.Get<VehicleSummary>();
            if (summary != null)
            {
                SetTitle(summary.VehicleRegistrationNo);
                // This placeholder is replaced in SetupViews by the generated dispatch summary.
                _dispatchList = new List<LoadingSummary>();
                _netWeightText.Text = summary.CurrentNetWeight.ToString();
                SetupViews(parent, summary);
                SetupFab(Resource.Drawable.noun_229508_cc);
                ShowFab();
                EnableFab();
                return;
            }

            GoBackTo(typeof (RoutesFragment));
        }

        private void SetupViews(View parent, VehicleSummary vehicleSummary)
        {
            // Loadings are fetched by the summary's TransPorterId, and the unloadings below are
            // fetched the same way.
            _vehicleLoadSummaries =
                Resolve<VehicleLoadSummaryRepository>().GetLoadingsByVehicleId(vehicleSummary.TransPorterId);

            var documents = _vehicleLoadSummaries.Select(s => s.VehicleLoadingDocument).ToList();

            _loadingdocuments = documents;


            _dispatchList = _processingHelper.GenerateDispatchSummary(documents);

            // Sorting by centre name puts rows of the same centre next to each other. The loop
            // then flags only the first row of each centre. For example, centres B, A, B sort to
            // A, B, B and get title flags true, true, false.
            _dispatchList = _dispatchList.OrderBy(summary => summary.CenterName).ToList();
            var centrenames = new List<string>();

            _dispatchList.ForEach(s =>
            {
                if (centrenames.Contains(s.CenterName) == false)
                {
                    centrenames.Add(s.CenterName);
                    s.IsTittle = true;
                }
                else
                {
                    s.IsTittle = false;
                }
            });


            _loadedItemsListView = parent.FindViewById<ListView>(Resource.Id.dispatchvehiclecontentslist);

            _unloadedItemsListView = parent.FindViewById<ListView>(Resource.Id.dispatchContentsunloadingList);

            // The adapter reads rows through a data source over the dispatch list and is
            // registered as the scroll listener for paging.
            _listAdapter.Initialise(new DispatchcontentDataSource(_dispatchList));
            _loadedItemsListView.SetOnScrollListener(_listAdapter);


            _loadedItemsListView.Adapter = _listAdapter;

            // A null result becomes an empty list, so the unloading adapter, Dispatch and Print
            // always receive a list.
            _unloadings = _vehicleLoadSummaryRepository.GetUnLoadingsByVehicleId(vehicleSummary.TransPorterId) ??
                          new List<UnloadingSummary>();

            ComposeUnloadSummary();
        }

        protected override void OnFabClicked()
        {
            // A full-screen label grows out of the button while the save runs.
            var overlayLabel = new TextView(Activity)
            {
                Text = "Delivery Successful! \n\nSaving....",
                Gravity = GravityFlags.Center,
                TextSize = 28,
                Typeface = Android.Graphics.Typeface.Serif
            };
            overlayLabel.SetTypeface(overlayLabel.Typeface, Android.Graphics.TypefaceStyle.Bold);




            ExpandFabToOverlayView(overlayLabel);


            HideFab(true);

            Toast.MakeText(Activity, "Please wait", ToastLength.Long).Show();

            // Dispatch runs on the UI thread before the dialog is shown, so the overlay text is
            // what the user sees while saving. A dispatch that fails shows why and stays here.
            if (!Dispatch())
            {
                HideOverlayView();
                ShowFab();
                return;
            }

            // The dialog offers three paths. The first prints a reprint, returns to routes and
            // clears the VehicleSummary. The second returns to the vehicle dispatch screen and
            // keeps the summary. The third returns to routes and clears the summary without
            // printing.
            FinishDispatchTransactionDialog(View, " Successfully Saved! ", " ", () =>
            {
                HideOverlayView();
                Print(true);
                GoBackTo(typeof(RoutesFragment));
                App.Remove<VehicleSummary>();
            },
                () =>
                {
                    HideOverlayView();
			GoBackTo(typeof (DispatchVehicleFragment));
                },
                () =>
                {
                    HideOverlayView();
			GoBackTo(typeof (RoutesFragment));
			App.Remove<VehicleSummary>();
                }
            );

           // This runs right after the dialog is set up, so the delivery receipt is printed
           // before the user picks an option; the "print" option prints it again as a reprint.
           Print();
        }

        /// <summary>
        /// Returns without doing anything when no printer is set. The report is rebuilt from the
        /// current dispatch list and unloadings on every call.
        /// </summary>
        public void Print(bool isReprint = false)
        {

            if (!Activity.IsPrinterSet())
            {
                return;
            }

            var loginSettingsRepository = Resolve<LoginSettingsRepository>();
            // The clerk's parent cost centre is treated as the hub whose name and company head the
            // report.
            var clerk = Resolve<IPurchasingClerkRepository>().GetByUserId(Resolve<Database>(), User.Id);
            var hubId = clerk.ParentCostCentreId;
            var hubRepository = Resolve<IHubRepository>();
            var hubEntity =  hubRepository.GetById(hubId, false);
            var hubDetails = new HubDetails
            {
                Name = hubEntity.Name,
                CompanyName = hubEntity.ParentCostCentre.CostCentreName,
                ClerkName = "",
                Adress = ""

            };
            bool newFormat;
            // A missing or unparsable setting leaves newFormat false, so the older report layout
            // is used.
            bool.TryParse(GetFromSettingsFile(), out newFormat);
            _dispatchReport = DispatchReportDto.GenerateForDispatchVehicle(_dispatchList, hubDetails, _unloadings,newFormat);
            // The reprint flag lets the printed report mark itself as a copy when it is sent from
            // the dialog.
            _dispatchReport.IsReprint = isReprint;

            var printer = new MasterPrinter(App, Activity, loginSettingsRepository);

            // Both printer events get empty handlers, so job start and connection errors show
            // nothing here.
            printer.OnPrinterJobStarted += () =>
            {
            };
            printer.OnPrintConnectionException += () =>
            {
            };

            printer.PrintDispatchReport(_dispatchReport,User);
        }


        /// <summary>
        /// Builds the manifest, saves the aggregate summary and logs a success or failure event.
        /// Any exception is caught, logged and shown with its message, and false tells the caller
        /// that the dispatch was not saved.
        /// </summary>
        private bool Dispatch()
        {
            // Becomes true only after the summary is saved and the success event is logged.
            var dispatched = false;

            var clerk = Resolve<IPurchasingClerkRepository>().GetByUserId(Resolve<Database>(),User.Id);

            try
            {
                // The vehicle id and the grade below come from the first loading summary, and only
                // the first dispatch tracker is used. When there are no loadings, FirstOrDefault
                // gives null and the next access throws, which the catch reports like any other
                // failure.
                var dispatchTracker = _vehicleLoadSummaryRepository.GetAllDispatchTrackersByVehicle(
                  _vehicleLoadSummaries.FirstOrDefault().VehicleId).FirstOrDefault();

                var manifest = _processingHelper.DispatchManifest(dispatchTracker,
                    _vehicleLoadSummaries.FirstOrDefault().VehicleLoadingDocument.VehicleLoadingDocument.Grade(), _vehicleLoadSummaries, _unloadings, User, clerk);

                var summaryRespository = Resolve<DispatchSummaryRepository>();
                // The aggregate summary stores both lists as JSON together with the manifest's
                // weight, date, transporter and reference. The route is taken from the first
                // dispatch row.
                var dispatchsummary = new AgregateDispatchSummary
                {
                    LoadingSummary = JsonConvert.SerializeObject(_dispatchList),
                    UnloadingSummary = JsonConvert.SerializeObject(_unloadings),
                    NetWeight = manifest.ManifestWeight.Value,
                    TimeStamp = manifest.DocumentDate,
                    TransporterId = manifest.Transporter.Id,
                    TransactionNumber = manifest.DocumentReference,
                    RouteId = _dispatchList.FirstOrDefault().RouteId,
                    RouteName = _dispatchList.FirstOrDefault().RouteName

                };

                summaryRespository.Save(dispatchsummary);

                // The success event records the manifest net weight.
                var measurementsDelivery = new Dictionary<string, double> { { "Total Weight", (double)dispatchsummary.NetWeight } };

                var dictionaryDelivery = new Dictionary<string, string>
                {
                    { "User", User.Username },
                    {  "Vehicle VIN", App.Get<VehicleSummary>()?.VehicleRegistrationNo },
                    { "TimeStamp", DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture) }
                };

                // The SingleCommodity entry is removed on both success and failure.
                App.Remove<SingleCommodity>();

                MetricsManager.TrackEvent("Make Delivery Success Event", dictionaryDelivery, measurementsDelivery);
                dispatched = true;
            }
            catch (Exception ex)
            {
                // The failure event records the vehicle's current net weight instead, because the
                // manifest may not exist.
                var measurementsDelivery = new Dictionary<string, double> { { "Total Weight", (double)App.Get<VehicleSummary>().CurrentNetWeight } };
                var dictionaryDelivery = new Dictionary<string, string>
                {
                    { "User", User.Username },
                    {  "Vehicle VIN", App.Get<VehicleSummary>()?.VehicleRegistrationNo },
                    { "TimeStamp", DateTime.Now.ToString(System.Globalization.CultureInfo.CurrentCulture) },
                    {"Reason", ex.Message}
                };
                App.Remove<SingleCommodity>();

                MetricsManager.TrackEvent("Make Delivery Failure Event", dictionaryDelivery, measurementsDelivery);
                AlertDialog(View, "Oops!", ex.Message, null);
            }
            // The upload service is started whatever the outcome, so any envelopes already queued
            // are sent.
            Activity.RunOnUiThread(() =>
            {
                Activity.StartService(new Intent(Activity, typeof (CommandEnvelopeUploadService)));
            });
            return dispatched;
        }

        /// <summary>
        /// The unloadings get a separate adapter and list below the loadings.
        /// </summary>
        private void ComposeUnloadSummary()
        {
            var unloadSummaryAdapter = new UnloadingSummaryAdapter(Activity, _unloadings);

            _unloadedItemsListView.Adapter = unloadSummaryAdapter;
        }
    }
}

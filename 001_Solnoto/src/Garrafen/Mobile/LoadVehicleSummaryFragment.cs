/*
 * Shows the acquisitions chosen for a vehicle load as a list with a net weight total, lets the
 * user remove entries, and turns them into vehicle loading documents and a printed receipt when
 * the floating action button is pressed. CreateChildViews reads the loading document, the driver
 * name and the acquisition wrapper from the App store, then binds the list through
 * SetupAcquisitions. OnFabClicked shows a progress overlay and runs ProcessLoad on a background
 * task. Its continuation runs on the UI thread, where it starts the upload service, prints and
 * offers the next steps. _acquisitions is the shared working list that the adapter, the totals,
 * ProcessLoad and the removal paths all read or replace.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Garrafen.Core;
using Garrafen.Core.FieldAcquisition;
using Garrafen.Core.Login;
using Garrafen.Core.Reports.LoadVehicleReports;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Routes;
using Garrafen.Mobile.Sync.Outgoing;
using Garrafen.Mobile.Util.Printers;
using Android.Graphics;
using Mobile.Common;
using Mobile.Common.Core;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.Repository.Master.CentreRepositories;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Workflow;
using Newtonsoft.Json;
using Garrafen.Core.Reports.Receipts;
using Garrafen.Mobile.Util;
using Garrafen.Core.VehicleLoadingUnloading;
using Garrafen.Core.MasterData.Repositories;

namespace Garrafen.Mobile
{
    public class LoadVehicleSummaryFragment : NestedFragment<Garrafen.Core.MasterData.Entities.MobileUser>
    {
        /// <summary>
        /// Working list of acquisition entries; Delete mutates it in place, while
        /// ConfirmDialogRemove and the clear-all option replace it with a new list.
        /// </summary>
        private List<FieldAquistionDetails> _acquisitions;

        private ListView _dispatchList;
        private MobileVehicleLoadingDocument _mobileVehicleLoadingDocument;
        private Garrafen.Core.Reports.LoadVehicleReports.LaodVehicleReportDto _acquisitionReceipt;
        private LoadVehicleSummaryListAdapter adapter;
        private string _driverName;
        private IVehicleManifestDocumentWorkflow _vehicleManifestDocumentWorkflow;
        private IVehicleProcessingHelper _vehicleProcessing;
        private TextView progressTextView;
        private TextView _totalweightvalueText;
        /// <summary>
        /// Filled by ProcessLoad and read by Print to build the receipt, so Print only has
        /// documents after a load has been processed.
        /// </summary>
        private List<FieldAcquisitionDocument> _fieldAcquisitionDocuments;
        private View parentView;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            SetTitle(Resource.String.DISPATCH_HEADER);
            _mobileVehicleLoadingDocument = App.Get<MobileVehicleLoadingDocument>();
            // The driver name is looked up in the App store by the type string alone;
            // defaultAction in OnFabClicked removes it the same way.
            _driverName = App.Get<string>();
            _vehicleProcessing = Resolve<IVehicleProcessingHelper>();
            _vehicleManifestDocumentWorkflow = Resolve<IVehicleManifestDocumentWorkflow>();
            try
            {
               // If reading the stored wrapper throws, the screen falls back to an empty list, so
               // it still binds but no FAB is set up.
               _acquisitions = App.Get<AqusitionsListWrapper>().MobileAcquisitionTransactionWrap;
            }
            catch (Exception e)
            {
                _acquisitions = new List<FieldAquistionDetails>();
            }

            // The centre, route and transporter are resolved onto the loading document by their
            // ids only when there are entries; Print later reads Transporter.VehicleRegistrationNo
            // from it.
            if (_acquisitions.Any())
            {
                SetupFab(Resource.Drawable.fab_add);
                ShowFab();
                var wrMobileRouteRepository = Resolve<IRouteRepository>();
                var wrCentreRepository = Resolve<ICentreRepository>();
                var wrTransporterRepository = Resolve<ITransporterRepository>();
                _mobileVehicleLoadingDocument.Centre = (Garrafen.Core.MasterData.Entities.MobileCentre)wrCentreRepository.GetById(_mobileVehicleLoadingDocument.CentreId);
                _mobileVehicleLoadingDocument.Route = (Garrafen.Core.MasterData.MobileRoute)wrMobileRouteRepository.GetById(_mobileVehicleLoadingDocument.RouteId);
                _mobileVehicleLoadingDocument.Transporter = (Garrafen.Core.MasterData.Entities.MobileTransporter)wrTransporterRepository.GetById(_mobileVehicleLoadingDocument.TransporterId);
            }

            SetupAcquisitions(parent, _acquisitions);
        }

        /// <summary>
        /// Builds a new adapter over the given list on each call and passes OnButtonClicked to it
        /// as the row callback; ConfirmDialogRemove calls this again after removing entries.
        /// </summary>
        private void SetupAcquisitions(View parent, List<FieldAquistionDetails> acquisitions)
        {
            _totalweightvalueText = parent.FindViewById<TextView>(Resource.Id.loadVehicleTransactionSummaryListTotalWeightValueText);
            parentView =  parent;
            Action dele = () => OnButtonClicked();
            adapter = new LoadVehicleSummaryListAdapter(this.Activity, dele, acquisitions);
            _dispatchList = parent.FindViewById<ListView>(Resource.Id.summaryList);
            _dispatchList.Adapter = adapter;
            // Sums NetWeight over _acquisitions with the invariant culture, so the decimal
            // separator is always a point whatever the device locale.
            _totalweightvalueText.Text = _acquisitions.Sum(a => a.NetWeight).ToString(CultureInfo.InvariantCulture);
            adapter.NotifyDataSetChanged();
            _dispatchList.ItemClick += (sender,args) =>
            {
                var transactionEntry = adapter.GetItem(args.Position);
                // Tapping a row asks for confirmation, naming the entry's server document id, and
                // only a confirmed tap calls Delete for that single entry.
                ConfirmDialog(View, "Remove!", string.Format("Remove '{0}'?", transactionEntry.ServerFieldAcquisitionDocumentId), () => Delete(transactionEntry));
            };
        }

        /// <summary>
        /// Removes one entry and its row and refreshes the total. It always returns null.
        /// </summary>
        private Action Delete(FieldAquistionDetails transactionEntry)
        {
            // Removes the entry from both the field and the adapter so that the list view and the
            // total stay in step; Remove drops only the first equal item.
            _acquisitions.Remove(transactionEntry);
            adapter.Remove(transactionEntry);
            _dispatchList.Adapter = adapter;
            _totalweightvalueText.Text = _acquisitions.Sum(a => a.NetWeight).ToString(CultureInfo.InvariantCulture) + " Kgs";
            return null;
        }

        /// <summary>
        /// Clearing everything removes the stored wrapper, swaps in an empty adapter and empties
        /// _acquisitions, so the FAB then loads nothing.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // With an empty list no dialog is shown, but the menu item is still reported as
            // handled.
            if (_acquisitions.Any())
                ConfirmDialog(View, "Cancel All!", "Are you sure you want to Remove all items from summary?",
                    () =>
                    {
                        App.Remove<AqusitionsListWrapper>();
                        _acquisitions = new List<FieldAquistionDetails>();
                        adapter = new LoadVehicleSummaryListAdapter(Activity, () => { }, new List<FieldAquistionDetails>());
                        _dispatchList.Adapter = adapter;
                        _totalweightvalueText.Text = "0 Kgs";
                        adapter.NotifyDataSetChanged();
                    });
            return true;
        }

      

        /// <summary>
        /// Runs on the background task. Entries are grouped by distinct server document id, and
        /// each group is passed to GenerateVehicleLoading with the loading document, driver and
        /// database. Every group's acquisition documents are collected, but final keeps only the
        /// last group's tuple, so callers see the last loading document. An empty list returns
        /// null.
        /// </summary>
        public Tuple<VehicleLoadingDocument, List<FieldAcquisitionDocument>> ProcessLoad()
        {
            var acquisitions = new List<FieldAquistionDetails>();
            Tuple<VehicleLoadingDocument, List<FieldAcquisitionDocument>> final = null;
            acquisitions.AddRange(_acquisitions);
            var serverIds = _acquisitions.Select(i => i.ServerFieldAcquisitionDocumentId).Distinct().ToList();
            var localIds = _acquisitions.Select(i => i.AcquisiionAttomicId).Distinct().ToList();
            _fieldAcquisitionDocuments = new List<FieldAcquisitionDocument>();
            var repository = Resolve<FieldAcquisitionDataRepository>();
            var count = 0;
            serverIds.ForEach(id =>
            {
                var items = _acquisitions.Where(d => d.ServerFieldAcquisitionDocumentId == id).ToList();
                if(!items.Any())
                    return;
                final = _vehicleProcessing.GenerateVehicleLoading(items, _mobileVehicleLoadingDocument, _driverName, Resolve<Database>());
                _fieldAcquisitionDocuments.AddRange(final.Item2);
                // count is incremented before dividing, and the decimal cast avoids integer
                // division; with 3 ids the steps give 0.333…, 0.666… and 1, formatted as "33.33
                // %", "66.67 %" and "100 %".
                var percentage = ++count/(decimal) serverIds.Count;
                var percentageString = string.Format("{0:.##} %", percentage*100);
                // progressTextView is a view, so the update is posted to the UI thread rather than
                // set from this task.
                Activity.RunOnUiThread(() => UpdatePercentage(percentageString));
            });
            var repo = Resolve<FieldAcquisitionDataRepository>();
            // Entries are marked loaded by their local ids only after every group has been
            // generated; an exception in any group skips all of these marks.
            foreach (var key in localIds)
            {
                repo.SetAsLoaded(key);
            }
            return final;
        }

        private void UpdatePercentage(string text)
        {
            // progressTextView is created in OnFabClicked, which must run before any progress
            // update arrives.
            progressTextView.Text = text;
        }

        protected override void OnFabClicked()
        {
            Tuple<VehicleLoadingDocument, List<FieldAcquisitionDocument>> documentCreated = null;
            // Ends the dispatch session: it returns to the routes screen and clears the loading
            // document, the driver name and the acquisition wrapper from the App store.
            Action defaultAction = () =>
            {
                HideOverlayView();
                Activity.ShowRootFragment(typeof(RoutesFragment));
            App.Remove<MobileVehicleLoadingDocument>();
            App.Remove<string>();
            App.Remove<AqusitionsListWrapper>();
            };
            
            // With nothing to load, no overlay or background work is started.
            if (!_acquisitions.Any())
                return;
            var promptTextView = new TextView(Activity);
            progressTextView = new TextView(Activity);
            var container = new LinearLayout(Activity);
            container.Orientation = Orientation.Vertical;
            promptTextView.Text = "Loading Successful! \ngenerating documents,Please wait..";
            promptTextView.Gravity = GravityFlags.Center;
            promptTextView.TextSize = 18;
            promptTextView.Typeface = Typeface.Serif;
            promptTextView.SetTypeface(promptTextView.Typeface, TypefaceStyle.Bold);
            var promptTextViewDims = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, // match width
                ViewGroup.LayoutParams.WrapContent)
            {
                
                };
            // LayoutParams margins are in pixels, so the prompt sits 250 pixels below the top of
            // the overlay.
            promptTextViewDims.SetMargins(0,250,0,0);
            promptTextView.LayoutParameters = promptTextViewDims;
            
            progressTextView.TextSize = 28;
            progressTextView.SetTypeface(promptTextView.Typeface, TypefaceStyle.Bold);
            progressTextView.Gravity = GravityFlags.Center;
            progressTextView.Text = "0.00 %";

            var containerDims = new LinearLayout.LayoutParams(
                ViewGroup.LayoutParams.MatchParent, // match width
                ViewGroup.LayoutParams.MatchParent)
            {Gravity = GravityFlags.Center};

            container.LayoutParameters = containerDims;
            container.AddView(promptTextView);
            container.AddView(progressTextView);
            // The overlay takes the place of the FAB while documents are generated.
            ExpandFabToOverlayView(container);
            HideFab(true);
            // The continuation is scheduled on the synchronization context captured here, the UI
            // thread, so the dialogs and printing run there. It runs even when ProcessLoad threw;
            // documentCreated is then null, the Item1 access throws into the catch below, and the
            // FAB is shown again.
            Task.Factory.StartNew(() =>
            {
                Process.SetThreadPriority(ThreadPriority.Background);
                try
                {
                    documentCreated = ProcessLoad();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    Console.WriteLine(e);
                    Toast.MakeText(Activity, "Error: " + e.Message, ToastLength.Long).Show();
                    HideOverlayView();
                }
            }).ContinueWith(t =>
            {
                try
                {
                    Activity.StartService(new Intent(Activity,
                        typeof (CommandEnvelopeUploadService)));
                    // Prints using the reference of the last loading document that ProcessLoad
                    // generated.
                    Print(documentCreated.Item1.DocumentReference);
                    // The three actions are: go back to routes and clear the session, start
                    // another load entry, or reprint and then start another load entry.
                    FinishTransactionDialog(parentView, "Loading", "Successfully Saved!", defaultAction, () =>
                    {
                        HideOverlayView();
                        Activity.Show(typeof (LoadVehicleEntryFragment));
                    }, () =>
                    {
                        HideOverlayView();
                        // Passing false makes GenerateforVehicleLoading receive true for its
                        // reprint flag, since Print passes !isFirstPrint.
                        Print(documentCreated.Item1.DocumentReference,false);
                        Activity.Show(typeof (LoadVehicleEntryFragment));
                    });
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    Toast.MakeText(Activity, "Error: " + e.Message, ToastLength.Long).Show();
                    HideOverlayView();
                    ShowFab();
                }

            },TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Returns without output when no printer is configured. Otherwise it finds the clerk for
        /// the current user and that clerk's hub by ParentCostCentreId, and uses them to fill the
        /// receipt header. The receipt is built from _fieldAcquisitionDocuments and the
        /// transporter's registration number.
        /// </summary>
        public void Print(string docRef,bool isFirstPrint = true)
        {
            if (!Activity.IsPrinterSet())
                return;
            var str = Resolve<LoginSettingsRepository>();
            var collector = Resolve<IPurchasingClerkRepository>().GetByUserId(Resolve<Database>(), User.Id);
            var hub = Resolve<IHubRepository>().GetById(collector.ParentCostCentreId);
            var hubDetails = new HubDetails()
            {
                Name = hub.Name,
                ClerkName = collector.Name,
                CompanyName = hub.ParentCostCentre.CostCentreName
            };
            bool weight;
            // TryParse leaves weight false when the setting is missing or is not "true" or
            // "false".
            bool.TryParse(GetFromSettingsFile(), out weight);
            _acquisitionReceipt = LaodVehicleReportDto.GenerateforVehicleLoading(_fieldAcquisitionDocuments, _mobileVehicleLoadingDocument.Transporter.VehicleRegistrationNo, docRef, hubDetails, _driverName, !isFirstPrint, weight);
            var masterPrinter = new MasterPrinter(App, Activity, str);
            masterPrinter.OnPrinterJobStarted += () => { };
            masterPrinter.OnPrintConnectionException += () => { };
            masterPrinter.PrintLoadVehicleReport(_acquisitionReceipt, User);
        }

        public override bool OnBackPressed()
        {
            // The back press is always reported as handled; the user leaves for the routes screen
            // only after confirming the dialog.
            ConfirmDialog(View, "Cancel Dispatch!", "Would you like to cancel this dispatch?",
                () => { GoBackTo(typeof (RoutesFragment)); });
            HideFab(true);
            return true;
        }

        private void OnButtonClicked()
        {
            // Acts only when the adapter holds a non-empty FieldAquisitionID, which is set by the
            // adapter itself.
            if (adapter.FieldAquisitionID != Guid.Empty)
            {
                ConfirmDialogRemove();
                return;
            }
        }

        private void ConfirmDialogRemove()
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(Activity);

            alert.SetTitle("Remove");
            alert.SetMessage("Are you sure you want to remove this item?");
            alert.SetPositiveButton("   Yes  ", (senderAlert, args) =>
            {
                // Removes every entry that shares the selected server document id, so a whole
                // document leaves the summary, not a single row. The list is rebound and the
                // updated wrapper is stored back in the App store.
                var id = adapter.FieldAquisitionID;
                var listOfItemsToDelete = new List<FieldAquistionDetails>();
                listOfItemsToDelete = _acquisitions.Where(i => i.ServerFieldAcquisitionDocumentId == id).ToList();
                _acquisitions = _acquisitions.Except(listOfItemsToDelete).ToList();
                SetupAcquisitions(parentView, _acquisitions);

                App.Put(new AqusitionsListWrapper(_acquisitions), typeof(AqusitionsListWrapper));
                // When nothing is left, the FAB is hidden and the main activity switches to the
                // vehicle load tab.
                if (_acquisitions == null || !_acquisitions.Any() || _acquisitions.Count == 0)
                {
                    HideFab(true);
                    var tabHost = ((MainActivity)ParentFragment.Activity).TabHost;
                    tabHost.SelectTab(Resources.GetString(Resource.String.ACM_PANEL_VEHICLE_LOAD));
                }
            });
            alert.SetNegativeButton("   No  ", (senderAlert, args) => { });
            var dialog = alert.Create();
            dialog.Show();
        }
    }
}

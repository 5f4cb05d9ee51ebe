using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Garrafen.Core;
using Garrafen.Core.CumulativeMonthlyToDate;
using Garrafen.Core.FieldAcquisition;
using Garrafen.Core.Login;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Core.ReferenceGeneretor;
using Garrafen.Core.Reports.Receipts;
using Garrafen.Core.Routes;
using Garrafen.Core.Storage;
using Garrafen.Core.TransactionalOptimisation.FieldAcquisition;
using Garrafen.Core.VehicleLoadingUnloading;
using Garrafen.Mobile.Centres;
using Garrafen.Mobile.Core.Settings;
using Garrafen.Mobile.FieldAcquisition;
using Garrafen.Mobile.Routes;
using Garrafen.Mobile.Summary;
using Garrafen.Mobile.Util.Printers;
using Mobile.Common.Core;
using Newtonsoft.Json;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Workflow.Acquisition;
using Solnoto.Mobile.Core.Reports;

namespace Garrafen.Mobile
{
    /// <summary>
    /// Summary tab of a purchase: lists the weighings the entry tab collected in
    /// AqusitionsPurchaseWrapper with their total, and the FAB completes the purchase. The work is
    /// done in CompleteTransactionInBackGroundTask; the receipt and the way out follow when it
    /// ends.
    /// </summary>
    public class AcquisitionSummaryFragment : NestedFragment<MobileUser>
    {
        private readonly MobileFarmer _selectedFarmer;
        private readonly MobileCooperative _selectedCooperative;
        private AcquisitionListAdapter _adapter;
        private List<MobileAcquisitionTransactionEntry> _purchases;
        private ListView _purchasesList;
        private TextView _totalWeightText;
        /// <summary>
        /// Set by the background work once the purchase is stored and queued, so the finish step
        /// can tell a completed purchase from a failed one.
        /// </summary>
        private FieldAcquisitionData _savedPurchase;

        public AcquisitionSummaryFragment(MobileFarmer selectedFarmer)
        {
            _selectedFarmer = selectedFarmer;
        }

        public AcquisitionSummaryFragment(MobileCooperative selectedCooperative)
        {
            _selectedCooperative = selectedCooperative;
        }

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            // With nothing weighed yet there is no wrapper; an empty list keeps the screen usable.
            _purchases = App.Get<AqusitionsPurchaseWrapper>()?.MobileAcquisitionTransactionWrap
                         ?? new List<MobileAcquisitionTransactionEntry>();
            _purchasesList = parent.FindViewById<ListView>(Resource.Id.acquisition_list);
            _totalWeightText = parent.FindViewById<TextView>(Resource.Id.total_weight_value);
            SetupList();

            SetupFab(Resource.Drawable.ic_fab_accept);
            ShowFab();
        }

        private void SetupList()
        {
            _adapter = new AcquisitionListAdapter(Activity, RemoveSelectedWeighing);
            _adapter.Initialise(new AcquisitionPurchaseDatasource(_purchases));
            _purchasesList.Adapter = _adapter;
            _purchasesList.SetOnScrollListener(_adapter);
            _totalWeightText.Text = _purchases.Sum(p => p.NetWeight).ToString(CultureInfo.InvariantCulture) + " Kg";
        }

        /// <summary>
        /// The adapter sets its GetItem property to the row whose remove was confirmed. The list
        /// left is stored back for the entry tab.
        /// </summary>
        private void RemoveSelectedWeighing()
        {
            _purchases.Remove(_adapter.GetItem);
            App.Put(new AqusitionsPurchaseWrapper(_purchases), typeof(AqusitionsPurchaseWrapper));
            SetupList();
        }

        protected override void OnFabClicked()
        {
            if (!_purchases.Any())
            {
                Toast.MakeText(Activity, "Kindly add a weighing before completing the purchase", ToastLength.Long).Show();
                return;
            }

            HideFab();
            _savedPurchase = null;
            new CompleteTransactionInBackGroundTask(Activity, CompletePurchase, FinishPurchase).Execute();
        }

        /// <summary>
        /// Runs off the UI thread: builds and queues the server document, stores the weighings and
        /// the purchase record the loading and report screens read, then loads the purchase onto
        /// the default vehicle when loading is bypassed.
        /// </summary>
        private void CompletePurchase()
        {
            var first = _purchases.First();
            var clerk = Resolve<IPurchasingClerkRepository>().GetByUserId(Resolve<Database>(), User.Id);
            var workflow = Resolve<IFieldAcquisitionDocumentWorkflow>();
            var pluckingDate = App.Get<PluckingDate>(null);
            var harvestDate = pluckingDate != null ? pluckingDate.DateTime : DateTime.Today;
            var reference = Resolve<ReferenceGenerationService>().GetNextReference(clerk.CostCentreCode, SequenceName.FielAquisition);

            var serverDocument = MobileAcquisitionTransactionEntry.GenerateServerFieldAcquisitionDocument(workflow,
                _purchases, harvestDate, first.AcquisitionType, first.AcquisitionPurchaseType, reference);
            workflow.SubmitChanges(serverDocument);

            var now = DateTime.Now;
            var documentRepository = Resolve<IMobileFieldAcquisitionDocumentRepository>();
            // The weighings hold their master data as objects; the key columns are filled from
            // them because the save writes the row alone.
            _purchases.ForEach(entry =>
            {
                entry.DocumentRef = reference;
                entry.HarvestDate = harvestDate;
                entry.ServerFieldAcquisitionDocumentId = serverDocument.Id;
                entry.FieldAquisitionContent = JsonConvert.SerializeObject(serverDocument);
                entry.FarmerName = _selectedFarmer?.FullName ?? _selectedCooperative?.Name;
                entry.CommodityId = entry.Commodity.Id;
                entry.CommodityGradeId = entry.CommodityGrade.Id;
                entry.RouteId = entry.Route.Id;
                entry.CentreId = entry.Centre.Id;
                entry.FarmerId = entry.Farmer?.Id ?? Guid.Empty;
                entry.CooperativeId = entry.Cooperative?.Id ?? Guid.Empty;
                entry.PurchasingClerkId = entry.PurchasingClerk.Id;
                entry.UserId = entry.User.Id;
                entry.DateCreated = now;
                entry.DateLastUpdated = now;
                documentRepository.Save(entry);
            });

            var purchase = CreatePurchaseData(serverDocument, reference, harvestDate, now);
            Resolve<FieldAcquisitionDataRepository>().Save(purchase);
            _savedPurchase = purchase;

            if (GetBypassVehicleLoadSetting())
                LoadOntoDefaultVehicle(serverDocument, purchase);
        }

        /// <summary>
        /// One row for the purchase with a line per weighing. DocContent holds the server document
        /// as a one-item list, the form the loading screen reads back.
        /// </summary>
        private FieldAcquisitionData CreatePurchaseData(FieldAcquisitionDocument serverDocument, string reference,
            DateTime harvestDate, DateTime now)
        {
            var first = _purchases.First();
            var purchase = new FieldAcquisitionData
            {
                Id = Guid.NewGuid(),
                PurchasingClerkId = first.PurchasingClerk.Id,
                PurchasingClerkName = first.PurchasingClerk.Name,
                MobileFieldAcquisitionDocumentStatus = MobileFieldAcquisitionDocumentStatus.New,
                FieldAcquisitionId = serverDocument.Id,
                TransactionReference = reference,
                RouteId = first.Route.Id,
                RouteName = first.Route.Name,
                CentreId = first.Centre.Id,
                CentreName = first.Centre.Name,
                HubId = first.PurchasingClerk.ParentCostCentreId,
                HubName = first.PurchasingClerk.ParentCostCentreName,
                FarmerId = _selectedFarmer?.Id ?? _selectedCooperative.Id,
                FarmerName = _selectedFarmer?.FullName ?? _selectedCooperative.Name,
                FarmerCode = _selectedFarmer?.Code,
                CommodityId = first.Commodity.Id,
                CommodityName = first.Commodity.Name,
                CommodityGradeId = first.CommodityGrade.Id,
                CommodityGradeName = first.CommodityGrade.Name,
                DocContent = JsonConvert.SerializeObject(new List<FieldAcquisitionDocument> { serverDocument }),
                HarvestDate = harvestDate,
                DateCreated = now
            };
            purchase.LineItems = _purchases.Select(entry => new FieldAcquisitionDataLineItem
            {
                Id = entry.Id,
                ServerDocId = serverDocument.Id,
                ContainerTypeId = entry.WeighingContainerTypeId,
                GrossWeight = entry.Weight,
                Tareweight = entry.TareWeight,
                FieldAcquisitionDataId = purchase.Id
            }).ToList();
            return purchase;
        }

        /// <summary>
        /// Same rule as MainActivity: a missing setting means loading is bypassed.
        /// </summary>
        private bool GetBypassVehicleLoadSetting()
        {
            var enableByPassVehicleLoading = Resolve<AppSettingsRepository>()
                .GetByKey(SettingsKeys.EnableByPassVehicleLoading)?.Value;
            if (enableByPassVehicleLoading == null)
                return true;

            var shouldBypass = false;
            bool.TryParse(enableByPassVehicleLoading, out shouldBypass);
            return shouldBypass;
        }

        /// <summary>
        /// Loads the purchase onto the vehicle picked at start (LoginSettings.DefaultTrans) and
        /// marks it loaded, as the loading summary does for a manual load. Without a default
        /// vehicle the purchase waits for manual loading.
        /// </summary>
        private void LoadOntoDefaultVehicle(FieldAcquisitionDocument serverDocument, FieldAcquisitionData purchase)
        {
            var settings = Resolve<LoginSettingsRepository>().GetSettings();
            if (string.IsNullOrEmpty(settings?.TransPortercontent))
                return;

            var first = _purchases.First();
            var transporter = (MobileTransporter)Resolve<ITransporterRepository>().GetById(settings.DefaultTrans.TransporterId);
            var document = new MobileVehicleLoadingDocument
            {
                Id = Guid.NewGuid(),
                PurchasingClerk = first.PurchasingClerk,
                PurchasingClerkId = first.PurchasingClerk.Id,
                User = User,
                UserId = User.Id,
                Route = first.Route,
                RouteId = first.Route.Id,
                Centre = first.Centre,
                CentreId = first.Centre.Id,
                Transporter = transporter,
                TransporterId = transporter.Id,
                Commodity = first.Commodity,
                CommodityId = first.Commodity.Id,
                CommodityGrade = first.CommodityGrade,
                CommodityGardeId = first.CommodityGrade.Id
            };
            Resolve<IVehicleProcessingHelper>().PerFormAoutomaticLoading(
                new List<FieldAcquisitionDocument> { serverDocument }, _purchases, document);
            Resolve<FieldAcquisitionDataRepository>().SetAsLoaded(purchase.Id);
        }

        /// <summary>
        /// Runs on the UI thread after the work. A purchase that was not stored keeps the screen
        /// for another try; a stored one is printed, its session values dropped, and the clerk is
        /// taken back to the routes.
        /// </summary>
        private void FinishPurchase()
        {
            if (_savedPurchase == null)
            {
                Toast.MakeText(Activity, "The purchase could not be completed, please try again", ToastLength.Long).Show();
                ShowFab();
                return;
            }

            Print();
            App.Remove<AqusitionsPurchaseWrapper>();
            App.Remove<SingleCommodity>();
            App.Remove<int>();
            App.Remove<MobileFarmer>();
            App.Remove<MobileCooperative>();
            Activity.ShowRootFragment(typeof(RoutesFragment));
        }

        /// <summary>
        /// Builds the receipt the way the purchase report reprints it: month to date is the synced
        /// cumulative plus the local weights since the end of last month, and the day's weight is
        /// the local weight since midnight.
        /// </summary>
        private void Print()
        {
            if (!Activity.IsPrinterSet())
                return;

            var clerk = Resolve<IPurchasingClerkRepository>().GetByUserId(Resolve<Database>(), User.Id);
            var hub = Resolve<IHubRepository>().GetById(clerk.ParentCostCentreId);
            var hubDetails = new HubDetails
            {
                Name = hub.Name,
                ClerkName = clerk.Name,
                CompanyName = hub.ParentCostCentre.CostCentreName
            };

            var documentRepository = Resolve<IMobileFieldAcquisitionDocumentRepository>();
            var farmerId = _savedPurchase.FarmerId;
            var farmerCummulative = Resolve<FarmerCummulativeRepository>().GetByFarmerId(farmerId);
            var today = DateTime.Now;
            var endOfLastMonth = new DateTime(today.Year, today.Month, 1).AddDays(-1);
            var monthToDate = new FarmerCummulative
            {
                DeliveredWeight = (farmerCummulative?.DeliveredWeight ?? 0)
                                  + documentRepository.GetLocalWeightCummulation(endOfLastMonth, farmerId),
                RejectedWeight = 0,
                FarmerId = farmerId
            };
            var dayWeight = documentRepository.GetLocalWeightCummulation(_savedPurchase.DateCreated.Date, farmerId);

            bool.TryParse(GetFromSettingsFile(), out bool isBriteza);
            var receipt = AcquisitionReportDto.Generate(_purchases, hubDetails, monthToDate, isBriteza, dayWeight);
            receipt.IsForPurchase = true;

            var printer = new MasterPrinter(App, Activity, Resolve<LoginSettingsRepository>());
            printer.OnPrinterJobStarted += () => { };
            printer.OnPrintConnectionException += () => { };
            printer.PrintPurchaseReport(receipt, User);
        }
    }
}

/*
 * Displays one dispatch transaction taken from App. It shows the loadings merged per centre in one
 * list and the unloadings in another. A header gives the transaction number, time stamp, hub,
 * clerk and vehicle, and a footer gives the net weight. CreateChildViews merges the loadings and
 * then calls SetupViews, which also looks up the purchasing clerk for the signed-in user. Print
 * depends on that clerk: it resolves the clerk's hub and builds a DispatchReportDto from the
 * transaction's loadings, the unloadings and a weekly flag read from the settings file. It then
 * sends the report to MasterPrinter, and the print menu item calls Print only when the merged list
 * has rows.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Garrafen.Core.MasterData.Entities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Garrafen.Core.Login;
using Garrafen.Mobile.Core.Envelopes;
using Garrafen.Mobile.Reports.DispatchReport;
using Garrafen.Core.LoadVehicle;
using Garrafen.Mobile.DispatchVehicle;
using Garrafen.Mobile.DispatchVehicle.DispatchVehicleContents;
using Garrafen.Core.Dispatch;
using Garrafen.Mobile.Util.Printers;
using System.Linq;
using Garrafen.Core.Reports.DispatchReports;
using Garrafen.Core;
using Garrafen.Core.MasterData.Repositories;

namespace Garrafen.Mobile.Reports.AcquisitionReport
{
    public class DispatchReportFragment : BasePrintingFragment
    {
        IMobileCommandEnvelopeRepository _commandEnvelope;
        private List<LoadingSummary> _dispatchList;
        private DispatchReportDto _dispatchReport;
        private List<MobileVehicleLoadingDocument> _loadingdocuments;
        private ListView _loadingsListView;
        private ListView _unloadingsListView;
        private Solnoto.Core.Repository.Master.CostCentreRepositories.IPurchasingClerkRepository _purchasingClerkRepository;
        private List<UnloadingSummary> _unloadingsList;
        private IMobileVehicleLoadingDocumentRepository _vehicleLoadingRepository;
        private DispatchSummaryRepository dispatchSummaryRepository;
        private TextView headerTv;
        private TextView footerTv;
        private TextView itemLabel;
        private CostCentre purchasingClerk;
        private AgregateDispatchSummary _transcationSummary;
        private DispatchReportListAdapter reportAdapter;

        public override void CreateChildViews(View parent, Bundle bundle)

        {
            reportAdapter = new DispatchReportListAdapter(Activity);
            dispatchSummaryRepository = Resolve<DispatchSummaryRepository>();
            // The summary must already be in App, because its TransactionNumber becomes the title
            // straight away.
            _transcationSummary = App.Get<AgregateDispatchSummary>(null);
            var transaction = _transcationSummary;
            SetTitle(_transcationSummary.TransactionNumber);
            _dispatchList = new List<LoadingSummary>();
            _unloadingsList = new List<UnloadingSummary>();
            _unloadingsList.AddRange(transaction.UnloadingSummaryList);
            // Merges loadings per centre. Example: rows for centre A weighing 10 and 15 and a row
            // for centre B weighing 7 give two entries, A with Totalweight 25 and B with 7. Each
            // entry is built from the first row of its centre, with ContainerNo set to the centre
            // name.
            var dispatchListCentres =
                transaction.LoadingsSummaryList.Select(s => s.CentreId).Distinct().ToList();
            dispatchListCentres.ForEach(id =>
            {
                var result = transaction.LoadingsSummaryList.FirstOrDefault(s => s.CentreId == id);
                result.ContainerNo = transaction.LoadingsSummaryList.FirstOrDefault(s => s.CentreId == id)
                    .CenterName;
                result.Totalweight = transaction
                    .LoadingsSummaryList.Where(s => s.CentreId == id).Sum(s => s.Totalweight);
                _dispatchList.Add(result);
            }
            );
            SetupViews(parent, transaction);
        }

        private void SetupViews(View parent, AgregateDispatchSummary summary)
        {
            // The record for User.Id is cast to PurchasingClerk. Its ParentCostCentre supplies the
            // hub name in the header and the hub id that Print looks up later.
            purchasingClerk =
                (PurchasingClerk) Resolve<Solnoto.Core.Repository.Master.CostCentreRepositories.IPurchasingClerkRepository>()
                    .GetByUserId(Resolve<Garrafen.Core.Storage.Database>(), User.Id);
            var transaction = summary;
            _loadingsListView = parent.FindViewById<ListView>(Resource.Id.reports_listview);
            _unloadingsListView = parent.FindViewById<ListView>(Resource.Id.unloadings_lv);
            // Unloadings are shown unmerged through a plain adapter. The merged loadings go
            // through reportAdapter's data source, and reportAdapter is also the scroll listener
            // for that list.
            var adapter = new UnloadingSummaryAdapter(Activity, _unloadingsList);
            _unloadingsListView.Adapter = adapter;
            reportAdapter.Initialise(
                new DispatchcontentDataSource(_dispatchList));
            _loadingsListView.SetOnScrollListener(reportAdapter);
            _loadingsListView.Adapter = reportAdapter;
            headerTv = parent.FindViewById<TextView>(Resource.Id.header_tv);
            footerTv = parent.FindViewById<TextView>(Resource.Id.footer_tv);
            itemLabel = parent.FindViewById<TextView>(Resource.Id.item_label);
            // The loadings list has one row per centre, so its item heading reads Centre.
            itemLabel.Text = "Centre";

            var header = string.Format("Transaction number:{0} \nTime Stamp: {1} \n\nHub Name: ",
                transaction.TransactionNumber,
                transaction.TimeStamp);

            // The vehicle is the registration number of the first loading; when there are no
            // loadings the null-conditional leaves it empty.
            header = $"{header}{purchasingClerk.ParentCostCentre.CostCentreName} \nClerk: {purchasingClerk.Name} \nVehicle: {transaction.LoadingsSummaryList.FirstOrDefault()?.TransporterRegistrationNumber}";
            var footer = string.Format(
                "\n\n--------------------------\nTotal Weight net: {0}\n--------------------------",
                transaction.NetWeight);

            headerTv.Text = header;
            footerTv.Text = footer;
        }

        /// <summary>
        /// Relies on purchasingClerk being set in SetupViews. It passes the transaction's
        /// LoadingsSummaryList to the report, not the merged _dispatchList.
        /// </summary>
        public void Print()
        {
            var loginSettignsRepo = Resolve<LoginSettingsRepository>();
            // The hub is found by matching its Id to the clerk's parent cost centre. ClerkName and
            // Adress stay empty in the receipt header.
            var purchaserHub = Resolve<Solnoto.Core.Repository.Master.CostCentreRepositories.IHubRepository>()
                .GetAll().FirstOrDefault(centre => centre.Id == purchasingClerk.ParentCostCentre.Id);
            var hubDetails = new Garrafen.Core.Reports.Receipts.HubDetails
            {
                Name = purchaserHub.Name,
                CompanyName = purchaserHub.ParentCostCentre.CostCentreName,
                ClerkName = "",
                Adress = ""
            };
            bool weeklyEnabled;
            // bool.TryParse ignores case and leaves weeklyEnabled false when the settings text is
            // not a boolean.
            bool.TryParse(GetFromSettingsFile(), out weeklyEnabled);

            _dispatchReport = DispatchReportDto.GenerateForDispatchVehicle(_transcationSummary.LoadingsSummaryList,
                hubDetails, _unloadingsList, weeklyEnabled);
            var printer = new MasterPrinter(App, Activity, loginSettignsRepo);
            // Both printer events get empty handlers, so job start and connection errors show
            // nothing on this screen.
            printer.OnPrinterJobStarted += () => { };
            printer.OnPrintConnectionException += () => { };
            printer.PrintDispatchReport(_dispatchReport, User);
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The print item is reported as handled even when the merged list is empty and nothing
            // prints.
            switch (item.ItemId)
            {
                case Resource.Id.print_btn:
                    if (_dispatchList.Count > 0)
                    {
                        Print();
                    }
                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater menuInflater)
        {
            base.OnCreateOptionsMenu(menu, menuInflater);
            // The magnify_btn item from the base menu is hidden on this screen.
            menu.FindItem(Resource.Id.magnify_btn)
                .SetVisible(false);
        }

        /// <summary>
        /// Left empty, so the floating button does nothing here.
        /// </summary>
        protected override void OnFabClicked()
        {
        }
    }
}

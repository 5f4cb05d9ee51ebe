/*
 * Shows and prints the close-of-day delivery receipt for the route and day chosen on the dispatch
 * centres screen. It reads the loading summaries and the day that screen put into App. It turns
 * them into one line per transporter and centre, and lists those lines between a header and a
 * signature footer. The print menu action turns the same lines into a report object and sends it
 * to the printer, so Print relies on CreateChildViews having filled the lines first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core;
using Garrafen.Core.Login;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Core.Reports;
using Garrafen.Core.Reports.DispatchReports;
using Garrafen.Core.Routes;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Reports.CloseOfDayPurchases;
using Garrafen.Mobile.Util.Printers;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Mobile.Core.Reports;
using Mobile.Common;
using Mobile.Common.Core.Data;

namespace Garrafen.Mobile.Reports.CloseOfDayDispatch
{
    public class CloseOfDayDispatchReceiptFragment : BasePrintingFragment
    {
        private CloseOfDayListAdapter _listAdapter;
        private IMobileFieldAcquisitionDocumentRepository _mobilefieldAquisition;
        private List<CloseOfDayPurchaseDispatchItem> _receiptItems;
        private IMobileVehicleLoadingDocumentRepository _vehicleLoadingRepository;
        private Guid centreid;
        private ListView listView;
        private CloseOfDayRportDto reportDto;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            _mobilefieldAquisition = Resolve<IMobileFieldAcquisitionDocumentRepository>();
            // The line list is created anew each time the view is built, so rebuilding the view
            // does not add the lines a second time.
            _receiptItems = new List<CloseOfDayPurchaseDispatchItem>();
            centreid = App.Get<Guid>();
            SetUpViews(parent);
        }

        private void SetUpViews(View parent)
        {
            listView = parent.FindViewById<ListView>(Resource.Id.route_dispatch_list);
            _listAdapter = new CloseOfDayListAdapter(Activity);
            _vehicleLoadingRepository = Resolve<IMobileVehicleLoadingDocumentRepository>();
            var route = App.Get<RouteDetails>();
            // The summaries put in App by the centres report's close button, already limited to
            // the listed day's dispatches for the selected route.
            var dispatchSummary = App.Get<List<LoadingSummary>>();
            // The clerk is looked up by the signed-in user's id, and its name is copied onto every
            // receipt line.
            var purchasingClerk =
                Resolve<IPurchasingClerkRepository>()
                    .GetByUserId(Resolve<Database>(), User.Id);
            // Lines are grouped by transporter first and then by centre, so a centre served by two
            // transporters gives two lines. For example, summaries (T1, C1, 100), (T1, C1, 50) and
            // (T2, C1, 30) give a T1/C1 line of 150 and a T2/C1 line of 30.
            var transporter =
                dispatchSummary
                    .Select(d => d.TransporterId)
                    .Distinct()
                    .ToList();
            foreach (var i in transporter.ToList())
            {
                dispatchSummary
                    .Where(k => k.TransporterId == i)
                    .Select(d => d.CentreId)
                    .Distinct()
                    .ToList()
                    .ForEach(c =>
                    {
                        // Weight sums the summaries of the centre on this transporter alone.
                        // FirstOrDefault never yields null here because c came from the same list
                        // filtered to i.
                        var receiptItem = new CloseOfDayPurchaseDispatchItem
                        {
                            CenterName = dispatchSummary.FirstOrDefault(s => s.CentreId == c).CenterName,
                            weight = dispatchSummary.Where(s => s.CentreId == c && s.TransporterId == i).Sum(s => s.NetWeight),
                            PurchasingClerk = purchasingClerk.Name,
                            FarmerMobile =
                                dispatchSummary.FirstOrDefault(s => s.CentreId == c && s.TransporterId == i)
                                    .TransporterRegistrationNumber
                        };
                        _receiptItems.Add(receiptItem);
                    });
            }

            var list = _receiptItems.ToList();
            // The data source gets the same list object that Print later turns into the report, so
            // the screen and the printout come from one set of lines.
            _listAdapter.Initialise(
                new CloseDayPurchaseReceiptDataSource(_receiptItems)
                );
            listView.Adapter = _listAdapter;
            var topView1 = parent.FindViewById<TextView>(Resource.Id.route_dispatch_text_1);
            var finalView = parent.FindViewById<TextView>(Resource.Id.route_dispatch_text_2);
            // The day the centres screen listed (the picked one, else today).
            var day = App.Get<DateTime>().ToString("dd-MM-yyyy");
            topView1.Text = "Close Of Day (Delivery)" + "\n"
                            + " Purchasing Clerk: " + User.Username + "\n"
                            + " Date: " + day + "\n"
                            + " --------------------------";
            finalView.Text = "\n" + " Signature: " + "\n" + " Processed By: " + "\n"
                             + " Date: " + day + "\n" + " Powered By: BRITEZA" + "\n"
                             + " ---------END---------";
        }

        public void Print()
        {
            var settings = Resolve<LoginSettingsRepository>();
            // The report object is built at print time from the lines and from the day stored in
            // App, which the centres screen put there before opening this fragment.
            reportDto = CloseOfDayRportDto.GenerateForCloseOFDay(_receiptItems, ReportType.CloseOfDayDispatchReport, App.Get<DateTime>());
            var printer = new MasterPrinter(App, Activity, settings);
            printer.OnPrinterJobStarted += () => {};
            printer.OnPrintConnectionException += () => {};
            printer.PrintCloseOfDay(reportDto, User);
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only the print action is handled here; every other item goes to the base fragment.
            switch (item.ItemId)
            {
                case Resource.Id.menu_action_print:
                    Print();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater menuInflater)
        {
            base.OnCreateOptionsMenu(menu, menuInflater);

            // The reindex action is hidden on this screen, leaving print as the action that
            // applies to the receipt.
            menu.FindItem(Resource.Id.menu_action_reindex).SetVisible(false);
        }
    }
}

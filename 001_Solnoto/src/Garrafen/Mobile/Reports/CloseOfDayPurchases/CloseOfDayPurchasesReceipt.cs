/*
 * Fragment that builds the close-of-day purchase receipt for the current centre. On creation it
 * resolves its repositories and centre id, then loads that centre's field-acquisition details and
 * shows them in a list. A summary header and a net-weight footer are shown with the list. The
 * loaded list is shared by the list's data source and by Print, which turns it into a report and
 * sends it to the printer when the print menu action is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core;
using Garrafen.Core.Centre;
using Garrafen.Core.Reports;
using Android.OS;
using Android.Views;
using Garrafen.Core.MasterData.Entities;
using Android.Views.InputMethods;
using Garrafen.Core.Storage;
using Garrafen.Core.CumulativeMonthlyToDate;
using Mobile.Common;
using Garrafen.Core.Login;
using Solnoto.Mobile.Core.Reports;
using Garrafen.Mobile.Util.Printers;
using Android.Widget;
using Garrafen.Core.MasterData.Repositories;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Android.Runtime;

namespace Garrafen.Mobile.Reports.CloseOfDayPurchases
{
    public class CloseOfDayPurchasesReceipt : BasePrintingFragment
    {
        private CloseOfDayListAdapter _listAdapter;
        private IMobileFieldAcquisitionDocumentRepository _mobilefieldAquisition;
        private  List<CloseOfDayPurchaseDispatchItem>  _receiptItems;
        private Guid centreid;
        private ListView listView;
        private CloseOfDayRportDto reportDto; 
        private FarmerCummulativeRepository _cummulativeRepository;
        public override void CreateChildViews(View parent, Bundle bundle)
        {
            _mobilefieldAquisition = Resolve<IMobileFieldAcquisitionDocumentRepository>();
            _receiptItems = new List<CloseOfDayPurchaseDispatchItem>();
            _cummulativeRepository = Resolve<FarmerCummulativeRepository>();
            var centredetails =  App.Get<CentreDetails>();
            centreid = centredetails.Id;
            
            // SetUpViews queries by centreid, so the id has to be set before this call.
            SetUpViews(parent);
        }

        private void SetUpViews(View parent)
        {

            _listAdapter = new CloseOfDayListAdapter(Activity);
            // The clerk is looked up by the logged-in user's id, and its name is stamped onto
            // every receipt item below.
            var purchasingClerk = Resolve<IPurchasingClerkRepository>().GetByUserId(Resolve<Database>(), User.Id);

            var AllReceipts = _mobilefieldAquisition.GetFieldAquistionDetailsForCloseOfDayCentre(Resolve<Database>(), centreid);

            AllReceipts.ForEach(item =>
            {
                // The adapter, the footer total and the report all read weight, so each item's net
                // weight is copied into it here.
                item.weight = item.NetWeight;
                item.PurchasingClerk = purchasingClerk.Name;
                item.Code = "";

            });
            // This same list instance backs the data source and is later passed to Print, so the
            // receipt prints exactly the items loaded here.
            _receiptItems = AllReceipts;
            var  print = _receiptItems.ToList();

            _listAdapter.Initialise(new CloseDayPurchaseReceiptDataSource(_receiptItems), null);

            listView = parent.FindViewById<ListView>(Resource.Id.intransit_close_day_list);
            listView.Adapter = _listAdapter;

            var summarycenters = parent.FindViewById<TextView>(Resource.Id.closedayCentreSummary);
            var summarytotal = parent.FindViewById<TextView>(Resource.Id.closedaytotalpurchase);

            summarycenters.Text = "Buying Centre Summary:\n Purchasing Clerk: " + User.Username + "\n Date: "+DateTime.Now+"\n --------------------------";
            // The net total is the sum of the copied weights; for example, items of 12.5 and 7.5
            // give 20 in the footer.
            summarytotal.Text = $"Net for centre: {_receiptItems.Sum(i=>i.weight)}Kgs\n Signature: \n Processed By: \n Date: " +DateTime.Now+ "\n Powered By: BRITEZA\n ---------END---------";

        }


        public void Print()
        {

            var logSetRepo = Resolve<LoginSettingsRepository>();
            // The report is built from the items loaded at setup and tagged as a close-of-day
            // purchase report.
            reportDto = CloseOfDayRportDto.GenerateForCloseOFDay(_receiptItems, ReportType.CloseOfDayPurchaseReport);

            MasterPrinter masterPrinter = new MasterPrinter(App, Activity, logSetRepo);

             masterPrinter.OnPrinterJobStarted += () => { };

             masterPrinter.OnPrintConnectionException += () => { };
             masterPrinter.PrintCloseOfDay(reportDto, User);


        }


        /// <summary>
        /// Only the print action is handled here and reported as consumed; every other item goes to
        /// the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            if (id == Resource.Id.action_print)
            {
                Print();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater menuInflater)
        {
            // The base call runs first so the menu already holds its items before the
            // advanced-options entry is looked up and hidden.
            base.OnCreateOptionsMenu(menu, menuInflater);
            menu.FindItem(Resource.Id.advanced_options).SetVisible(false);
        }
    }
}

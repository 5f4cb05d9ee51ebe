/*
 * Shows the receipt screen for one field acquisition and prints it on demand. CreateChildViews
 * resolves the repositories, and SetupLinesList finds the acquisition data whose
 * FieldAcquisitionId matches the FarmerTransactionItem held in App. It then fills the header and
 * footer text views and binds the line items to a list. The footer's month-to-date figure adds the
 * farmer's stored cumulative net weight, when a record exists, to the locally recorded weight.
 * Print rebuilds the receipt from the same acquisition data and hands it to MasterPrinter. Print
 * reads _acquisitionData, _farmercumulativeRepo and localweights, which SetupLinesList sets, so it
 * only works after CreateChildViews has run.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Mobile.Common;
using Mobile.Common.Core;
using Solnoto.Mobile.Core.Reports;
using Garrafen.Core;
using Garrafen.Core.CumulativeMonthlyToDate;
using Garrafen.Core.Login;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Reports.AquisitionReports;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Centres;
using Garrafen.Mobile.Util.Printers;
using Solnoto.Core.Workflow.Acquisition;
using System.Linq;
using Garrafen.Core.TransactionalOptimisation.FieldAcquisition;

namespace Garrafen.Mobile.Reports.AcquisitionReport
{
    public class AcquisitionReportFragment : BasePrintingFragment
    {
        private ListView _acquisitionList;
        private AcquisitionReportDto _acquisitionReceipt;
        private AcquisitionReportListAdapter _adapter;
        private IMobileFieldAcquisitionDocumentRepository _documentRepository;
        private FarmerCummulativeRepository _farmercumulativeRepo;
        private IFieldAcquisitionDocumentWorkflow _fieldAcquisitionDocumentWorkflow;
        private LoginSettingsRepository _loginSettingsRepository;
        private Database database;
        private TextView headerTv;
        private TextView footerTv;
        private ListView linesList;
        /// <summary>
        /// Local weight from the month-to-date lookup in SetupLinesList; Print reuses it to build
        /// the printed cumulative.
        /// </summary>
        private decimal localweights = 0;
        private ArrayAdapter<string> receiptAdapter;
        /// <summary>
        /// The acquisition shown and printed; set once in SetupLinesList and read by Print.
        /// </summary>
        private FieldAcquisitionData _acquisitionData;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            SetTitle(2131165374);

            _loginSettingsRepository = Resolve<LoginSettingsRepository>();
            _fieldAcquisitionDocumentWorkflow = Resolve<IFieldAcquisitionDocumentWorkflow>();
            _documentRepository = Resolve<IMobileFieldAcquisitionDocumentRepository>();
            _loginSettingsRepository = Resolve<LoginSettingsRepository>();

            CurrentFragmentName = "AcquisitionReportFragment";
            // Guid.Empty is passed to App.Get as the fallback. This id drives only the cumulative
            // and local-weight lookups; the receipt itself comes from the transaction item.
            var farmerId = App.Get(Guid.Empty);

            SetupLinesList(parent, farmerId);
        }

        private void SetupLinesList(View parent, Guid farmerId)
        {
            // Placeholder receipt with a random transaction number. It exists so
            // OnOptionsItemSelected can set IsReprint before Print replaces it with the generated
            // DTO.
            _acquisitionReceipt = new AcquisitionReportDto();
            _acquisitionReceipt.CompanyName = "BRITEZA";
            _acquisitionReceipt.TransactionNumber = Guid.NewGuid().ToString();
            _acquisitionReceipt.CentreName = "Welretix Centre";

            // A FarmerTransactionItem must already be in App, because its FieldAcquisitionId is
            // dereferenced without a check.
            FarmerTransactionItem transactionItem = App.Get<FarmerTransactionItem>(null);

            // LINQ First throws InvalidOperationException when no stored acquisition matches the
            // transaction item's id.
            _acquisitionData = Resolve<Garrafen.Core.FieldAcquisition.FieldAcquisitionDataRepository>().GetAll().First(d => d.FieldAcquisitionId == transactionItem.FieldAcquisitionId);

            headerTv = parent.FindViewById<TextView>(2131492994);
            footerTv = parent.FindViewById<TextView>(2131492996);
            _farmercumulativeRepo = Resolve<FarmerCummulativeRepository>();
            // May be null when the farmer has no cumulative record; the check at farmerrr handles
            // that case.
            FarmerCummulative farmerCummulative = _farmercumulativeRepo.GetByFarmerId(farmerId);
           

            string header = string.Format("Transaction no:{0} \nTimeStamp: {1} " +
                "\n\n Factory Name: {2} \nCenter Name {3}", _acquisitionData.TransactionReference, 
                _acquisitionData.DateCreated, _acquisitionData.HubName, _acquisitionData.CentreName)
             + string.Format(" \nClerk: {0} \n", _acquisitionData.PurchasingClerkName)
             + "--------------------------"
             + string.Format("\nGrowerName: {0} \nGrower Code: {1} \n", _acquisitionData.FarmerName, _acquisitionData.FarmerCode)
              + "--------------------------\n "
             + string.Format("Commodity :{0} ", _acquisitionData.CommodityName)
             + "\n "
                + string.Format("Commodity Grade:{0}", _acquisitionData.CommodityGradeName);


            FarmerCummulative farmer = farmerCummulative;
            var farmerrr = farmer != null;
            DateTime dateCreated = DateTime.Now;
            // Gives the last day of the previous month. For example, a current date of 15 March
            // becomes 1 March minus one day, which is the last day of February.
            DateTime currentDate = new DateTime(dateCreated.Year, dateCreated.Month, 1).AddDays(-1);
            localweights = _documentRepository.GetLocalWeightCummulation(currentDate, farmerId);

            // Net weight of this acquisition alone, summed over its line items; it is 0 when there
            // are none.
            decimal thisWeight = _acquisitionData.LineItems.Sum(i => i.NetWeight);         
            // With a cumulative record of 120 and local weight of 30 this gives 150; with no
            // record it gives just the 30.
            decimal totalFarmerWeight=farmerrr?(farmer.NetWeight+localweights):localweights;

            string footer = "\n--------------------------"
                            + string.Format("\nTotal Weight: {0} (Kgs)  \n", thisWeight)
                            + "--------------------------"
                            + string.Format("\nMonth to Date (Kg):  {0} ", totalFarmerWeight);
            headerTv.Text = header;
            footerTv.Text = footer;

            _adapter = new AcquisitionReportListAdapter(Activity);
            _acquisitionList = parent.FindViewById<ListView>(2131492995);
            _adapter.Initialise(new AcqusitionReportDatasource(_acquisitionData.LineItems));
            _acquisitionList.Adapter = _adapter;
            _acquisitionList.ChoiceMode = ChoiceMode.Single;
            // The adapter doubles as the scroll listener, as the list adapters in these reports
            // do.
            _acquisitionList.SetOnScrollListener(_adapter);
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            _acquisitionReceipt.IsReprint = true;

            // Only this menu item prints, and it always prints as a reprint; any other item falls
            // through to the base class.
            switch (item.ItemId)
            {
                case 2131493219:
                    {
                        Print(true);
                        return true;
                    }
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnCreateOptionsMenu(Android.Views.IMenu menu, Android.Views.MenuInflater menuInflater)
        {
            base.OnCreateOptionsMenu(menu, menuInflater);
            // Hides one inherited menu item on this screen.
            menu.FindItem(2131493218).SetVisible(false);
        }

        public void Print(bool isreprint = false)
        {
            LoginSettingsRepository LoginSettingsRepository = Resolve<LoginSettingsRepository>();

            // The name printed as the hub is the hub's parent cost centre name, so the hub needs a
            // parent cost centre.
            string hubName = Resolve<Solnoto.Core.Repository.Master.CostCentreRepositories.IHubRepository>()
                .GetById(_acquisitionData.HubId, false).ParentCostCentre.CostCentreName;
            FarmerCummulative farmerCummulative = _farmercumulativeRepo.GetByFarmerId(_acquisitionData.FarmerId);
            decimal farmerWeight = 0;
            // Uses DeliveredWeight, and 0 when the farmer has no cumulative record.
            if (farmerCummulative != null) farmerWeight = farmerCummulative.DeliveredWeight;

            // Built only to feed the receipt. For example, 200 delivered plus 30 local gives 230.
            FarmerCummulative newFarmerCummulative = new FarmerCummulative()
            {
                DeliveredWeight = farmerWeight + localweights,
                RejectedWeight = 0,
                FarmerId = _acquisitionData.FarmerId
            };

            // Local weight for the acquisition's calendar date, passed to Generate as the day
            // total.
            decimal dayLocalWeights = _documentRepository.GetLocalWeightCummulation(_acquisitionData.DateCreated.Date, _acquisitionData.FarmerId);

            // If the setting does not parse as a boolean, TryParse leaves isFarmerAccount false.
            bool.TryParse(GetFromSettingsFile(), out bool isFarmerAccount);
            _acquisitionReceipt = AcquisitionReportDto.Generate(_acquisitionData, hubName, newFarmerCummulative, isFarmerAccount, dayLocalWeights);
            _acquisitionReceipt.IsForPurchase = true;

            MasterPrinter printer = new MasterPrinter(App, Activity, LoginSettingsRepository);
            // Set after Generate, because Generate returns a new DTO that does not carry the
            // earlier flag.
            _acquisitionReceipt.IsReprint = isreprint;
            printer.OnPrinterJobStarted += () => { };
            printer.OnPrintConnectionException += () => { };
            printer.PrintPurchaseReport(_acquisitionReceipt, User);
        }
    }
}

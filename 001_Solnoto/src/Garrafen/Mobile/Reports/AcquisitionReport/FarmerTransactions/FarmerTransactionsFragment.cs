/*
 * Lists the transactions of the farmer whose id FarmerWeightsFragment put in App. The list is
 * optionally limited by a start date that is also taken from App. A tap stores the transaction
 * item, removes any MobileCooperative from App and opens AcquisitionReportFragment.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Mobile.Common;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Reports.AquisitionReports;
using Garrafen.Core.Storage;

namespace Garrafen.Mobile.Reports.AcquisitionReport.FarmerTransactions
{
    public class FarmerTransactionsFragment : BaseFragment<MobileUser>
    {
        ListView transactionsListView;
        FarmerTransactionsListAdapter adapter;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            SetTitle("Growers");

            LoadFields(parent);
        }

        void LoadFields(View parent)
        {
            Guid farmerId = App.Get<Guid>();
            transactionsListView = parent.FindViewById<ListView>(Resource.Id.reports_listview);
            adapter = new FarmerTransactionsListAdapter(Activity);
            string query = FarmerTransactionItem.QueryForTrasnactions(farmerId);
            DateTime startDate = App.Get<DateTime>();
            // A default DateTime counts as no start date, so the unfiltered query stays in place.
            if (startDate != new DateTime())
            {
                query = FarmerTransactionItem.QueryForTrasnactions(farmerId, startDate);
            }
            adapter.Initialise(
                new SqliteDataSource<FarmerTransactionItem>(Resolve<Database>(), query));
            transactionsListView.Adapter = adapter;

            transactionsListView.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs args)
            {
                FarmerTransactionItem farmer = adapter.GetItem(args.Position);
                App.Put(farmer);
                // The stored MobileCooperative is removed before the report opens, leaving the
                // transaction item in App.
                App.Remove<MobileCooperative>();
                Activity.Show(typeof(AcquisitionReportFragment));
            };
        }

        public FarmerTransactionsFragment() : base(true) { }
    }
}

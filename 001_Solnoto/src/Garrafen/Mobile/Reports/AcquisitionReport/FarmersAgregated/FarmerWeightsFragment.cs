/*
 * Lists the farmers of the centre that CentrePurchasesFragment put in App, each with a net weight.
 * CreateChildViews reads that centre before SetupFarmers, because the initial query is built from
 * its Id. A tap stores the farmer's Id under the Guid type and opens FarmerTransactionsFragment,
 * which reads it back with App.Get<Guid>().
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Mobile.Common;
using Garrafen.Core.Centre;
using Garrafen.Core.Farmers;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Reports.AcquisitionReport.FarmerTransactions;
using Android.Runtime;

namespace Garrafen.Mobile.Reports.AcquisitionReport.FarmersAgregated
{
    public class FarmerWeightsFragment : BaseFragment<MobileUser>, AdapterView.IOnItemClickListener
    {
        FarmerWeightsFragmentAdapter adapter;
        ListView _farmersList;
        List<MobileFarmer> farmers;
        CentreDetails selectedCentre;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            SetTitle("Purchase Report");

            selectedCentre = App.Get<CentreDetails>();
            SetupFarmers(parent);
        }
        /// <summary>
        /// Can be called again with another query; it rebinds the adapter to the list and notifies
        /// it to redraw.
        /// </summary>
        public void ApplyQuery(string query)
        {
            adapter.Initialise(new SqliteDataSource<FarmerDetails>(Resolve<Database>(), query));
            _farmersList.Adapter = adapter;
            adapter.NotifyDataSetChanged();
        }


        public string GetInitialQuery()
        {
            // selectedCentre must already be set by CreateChildViews; a null centre throws here.
            return FarmerDetails.GetWeightsForFarmers(selectedCentre.Id);
        }
        void SetupFarmers(View parent)
        {
            adapter = new FarmerWeightsFragmentAdapter(Activity);
            _farmersList = parent.FindViewById<ListView>(Resource.Id.farmer_Weight_list_listview);
            ApplyQuery(GetInitialQuery());
            // The adapter is registered as the scroll listener after the query is applied.
            _farmersList.SetOnScrollListener(adapter);


            _farmersList.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs args)
            {
                FarmerDetails farmer = adapter.GetItem(args.Position);
                App.Put(farmer.Id, typeof(Guid));
                Activity.Show(typeof(FarmerTransactionsFragment));
            };
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
        }
        public FarmerWeightsFragment() : base(true)
        {
        }

    }
}

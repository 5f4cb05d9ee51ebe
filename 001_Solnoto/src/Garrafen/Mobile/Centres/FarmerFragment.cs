/*
 * Lists the farmers of the centre stored in App, lets the user search them, and on a tap loads the
 * full farmer record, stores it in App and opens the acquisition screen. CreateChildViews clears
 * any stored single commodity, reads the centre and calls SetupFarmers, which creates the adapter
 * and list view before loading the first query. Every query, initial or filtered, goes through
 * ApplyQuery, which builds a new SqliteDataSource and attaches the adapter again.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Mobile.Common.Core;
using Garrafen.Core;
using Garrafen.Core.Storage;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Centre;
using Garrafen.Core.Farmers;
using Solnoto.Core.Repository.Master;
using Garrafen.Core.Routes;

namespace Garrafen.Mobile.Centres
{
    
    public class FarmerFragment : NestedFragment<MobileUser>, AdapterView.IOnItemClickListener
    {
        private FarmerListAdapter adapter;
        private ListView _farmersList;
        private List<MobileFarmer> farmers;
        private Garrafen.Core.MasterData.MobileRoute _selectedRoute;
        private Garrafen.Core.MasterData.Entities.MobileCentre _selectedCentre;
        public FarmerFragment(MobileCentre selectedCentre)
        {
            this._selectedCentre = selectedCentre;
        }
        /// <summary>
        /// Set from App in CreateChildViews, and every query depends on it: if App holds no
        /// CentreDetails, GetInitialQuery dereferences null.
        /// </summary>
        private CentreDetails selectedCentre;
        public override void CreateChildViews(View parent, Bundle bundle)
        {
            SetTitle(Resource.String.TitleCentres);

			// A stored plucking date replaces the resource title with "Farmers" followed by the
			// date as day, month and four-digit year.
			var existingdate = App.Get<PluckingDate>(null);
			if (existingdate != null)
			{
				SetTitle(string.Format("Farmers {0}", existingdate.DateTime.ToString("dd-MM-yyyy")));
			}

            SetupSearch(Resource.Id.etCenSearch);
            // Clears a commodity chosen for an earlier farmer before a new farmer can be picked.
            App.Remove<Garrafen.Mobile.FieldAcquisition.SingleCommodity>();
            selectedCentre = App.Get<CentreDetails>(null);
            SetupFarmers(parent);
        }

        public void ApplyQuery(string query)
        {
            // A new data source is built for each query, and setting the adapter again and
            // notifying it makes the list redraw with the new rows.
            var ds = new SqliteDataSource<FarmerDetails>(this.Resolve<Database>(), query);
            adapter.Initialise(ds, null);
            _farmersList.Adapter = adapter;
            adapter.NotifyDataSetChanged();
        }

        public string GetInitialQuery()
        {
            return FarmerDetails.GetAllFarmersForCentre(selectedCentre.Id);
        }

        public string GetInitialQuery(string query)
        {
            return FarmerDetails.GetAllFarmersForCentre(selectedCentre.Id, query);
        }

        private void SetupFarmers(View parent)
        {
            adapter = new FarmerListAdapter(Activity);
            _farmersList = parent.FindViewById<ListView>(Resource.Id.farmersListView);
            // adapter and _farmersList must already exist here, because ApplyQuery uses both.
            ApplyQuery(GetInitialQuery());
            _farmersList.SetOnScrollListener(adapter);
            _farmersList.ItemClick += (sender, args) =>
            {
                var farmer = adapter.GetItem(args.Position);
                // Drops any cooperative kept from an earlier selection, so it is not carried along
                // with the newly chosen farmer.
                App.Remove<MobileCooperative>();
                // The row holds only FarmerDetails, so the full MobileFarmer is loaded by Id and
                // stored under its type before AcquisitionFragment is shown.
                var selectedfarmer = (MobileFarmer)Resolve<IFarmerRepository>().GetById(farmer.Id, false);
                App.Put(selectedfarmer, typeof(MobileFarmer));
                Activity.Show(typeof(AcquisitionFragment));
            };
        }
        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
        }

        protected override void OnSearch(string text)
        {
            // The blank check sits inside the try, so an error from the initial query is written
            // to the console just like an error from a filtered one.
            try
            {
                if (string.IsNullOrEmpty(text.Trim()))
                {
                    ApplyQuery(GetInitialQuery());
                    return;
                }

                ApplyQuery(GetInitialQuery(text));
            }
            catch (Exception ex)
            {

                Console.WriteLine(ex);
            }
        }

        private void rw(object sender, AdapterView.ItemClickEventArgs args)
        {
            var farmer = adapter.GetItem(args.Position);
            App.Remove<MobileCooperative>();
            var selectedfarmer = (MobileFarmer)Resolve<IFarmerRepository>().GetById(farmer.Id, false);
            App.Put(selectedfarmer, typeof(MobileFarmer));
            Activity.Show(typeof(AcquisitionFragment));
        }
    }
}

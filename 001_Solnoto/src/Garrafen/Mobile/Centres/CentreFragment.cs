/*
 * Shows the centres of the route stored in App as a searchable, scrolling list and, when a centre
 * is tapped, stores it in App and opens the farmers and cooperatives screen. CreateChildViews
 * reads the route and builds the adapter and list view, then SetupCentres loads the first query.
 * OnSearch swaps in a filtered query for the same route. Each query is run through a new
 * SqliteDataSource handed to CentreListAdapter.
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
using Solnoto.Core.Repository.Master;
using Garrafen.Core.Routes;
using Garrafen.Mobile.FarmersCooperavites;

namespace Garrafen.Mobile.Centres
{
    public class CentreFragment : global::Mobile.Common.BaseFragment<MobileUser>, AdapterView.IOnItemClickListener
    {
        private CentreListAdapter _adapter;
        private IMobileFieldAcquisitionDocumentRepository _aquisitionRepo;
        private IMobileVehicleLoadingDocumentRepository _loadingRepository;
        private Garrafen.Core.MasterData.MobileRoute selectedRoute;
        public Android.Widget.ListView _centreListView;

        public CentreFragment()
            : base(true)
        {
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {

        }

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            SetTitle(Resource.String.TitleCentres);

			// A stored plucking date replaces the plain resource title with one that carries the
			// date as day, month and four-digit year separated by hyphens.
			var existingdate = App.Get<PluckingDate>(null);
			if (existingdate != null)
			{
				SetTitle(string.Format("Centres {0}", existingdate.DateTime.ToString("dd-MM-yyyy")));
			}

            SetupSearch(Resource.Id.etcenteSearch);
            // Must be read before SetupCentres runs, because GetInitialQuery builds its query from
            // this route.
            selectedRoute = App.Get<Garrafen.Core.MasterData.MobileRoute>(null);
            _adapter = new CentreListAdapter(Activity);
            _centreListView = parent.FindViewById<ListView>(Resource.Id.centerListView);
            this.SetupCentres();
        }


        private void SetupCentres()
        {
            // With no route the query is empty, and ApplyQuery then leaves the adapter
            // uninitialised.
            ApplyQuery(GetInitialQuery());
            _centreListView.Adapter = _adapter;
            _centreListView.SetOnScrollListener(_adapter);
            _centreListView.ItemClick += (sender, args) =>
            {
                var centre = _adapter.GetItem(args.Position);
                // The centre is keyed by CentreDetails, which is the key FarmerFragment uses to
                // read it back.
                App.Put(centre, typeof(CentreDetails));
                Activity.Show(typeof(FarmersCooperavitesFragment));
            };
        }

        public string GetInitialQuery()
        {
            return (selectedRoute == null) ? "" : CentreDetails.GetCentresForRoute(selectedRoute.Id);
        }

        public string GetInitialQuery(string query)
        {
            return (selectedRoute == null) ? "" : CentreDetails.GetCentresForRoute(selectedRoute.Id, query);
        }

        private void ApplyQuery(string query)
        {
            // An empty query means no route is selected, so nothing is loaded.
            if (string.IsNullOrEmpty(query))
            {
                return;
            }
            _adapter.Initialise(new SqliteDataSource<CentreDetails>(Resolve<Database>(), query), null);
        }

        protected override void OnSearch(string text)
        {
            // A blank or whitespace-only search restores the route's full centre list.
            if (string.IsNullOrEmpty(text.Trim()))
            {
                ApplyQuery(GetInitialQuery());
                return;
            }
            try
            {
                ApplyQuery(GetInitialQuery(text));
            }
            catch (Exception ex)
            {

                // The exception is only written to the console and not rethrown, so a failing
                // search query does not end the fragment.
                Console.WriteLine(ex);
            }
        }

        protected void UpdateCentresList(List<MobileCentre> routes)
        {
            _adapter.Clear();
        }
    }
}

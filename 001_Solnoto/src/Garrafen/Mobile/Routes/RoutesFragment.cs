/*
 * Fills the route list from SQLite with the routes of the signed-in user's purchasing clerk.
 * CloseRouteDispatchListAdapter supplies the rows and also receives the list's scroll events.
 * Tapping a route opens its centres only when IsRouteValid passes, and the options menu adds a
 * farmer.
 */
using Android.OS;
using Android.Views;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Core.Routes;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Farmers;
using Garrafen.Mobile.Reports.CloseOfDayDispatch.Routes;
using Solnoto.Core.Repository.Master.CostCentreRepositories;

namespace Garrafen.Mobile.Routes
{
    /// <summary>
    /// The home screen: the clerk's routes, each with its number of centres. A route opens its
    /// centres once the routes before it are loaded and dispatched.
    /// </summary>
    public class RoutesFragment : BaseRoutesFragment
    {
        private CloseRouteDispatchListAdapter _adapter;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            base.CreateChildViews(parent, bundle);
            SetHasOptionsMenu(true);

            var database = Resolve<Database>();
            // The clerk is found by the user's id; when there is none, the adapter gets no data
            // source.
            var clerk = Resolve<IPurchasingClerkRepository>().GetByUserId(database, User.Id);
            _adapter = new CloseRouteDispatchListAdapter(Activity, GetString(Resource.String.centres));
            if (clerk != null)
                _adapter.Initialise(new SqliteDataSource<RouteDetails>(database, RouteDetails.GetAllRoutes(clerk.Id)), null);
            RouteList.Adapter = _adapter;
            RouteList.SetOnScrollListener(_adapter);
            RouteList.ItemClick += (sender, args) =>
            {
                var route = _adapter.GetItem(args.Position);
                // A route that fails IsRouteValid ignores the tap.
                if (IsRouteValid(route.Id))
                    ShowCentre(route.Id);
            };
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater menuInflater)
        {
            menuInflater.Inflate(Resource.Menu.routes_by_name_fragment, menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only add_farmer is handled here, and returning true marks the tap as consumed.
            if (item.ItemId != Resource.Id.add_farmer)
                return base.OnOptionsItemSelected(item);
            Activity.Show<AddFarmerFragment>();
            return true;
        }
    }
}

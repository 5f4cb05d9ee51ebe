/*
 * Base screen for route lists, used by derived route fragments. CreateChildViews sets the title,
 * finds the route list view and resolves the route and field-acquisition repositories. ShowCentre
 * and IsRouteValid depend on those repositories, so they work only after CreateChildViews has run.
 * ShowCentre loads a route, stores it in App state under the MobileRoute type and opens the centre
 * screen. IsRouteValid blocks a route until the acquisition repository reports it dispatched, and
 * offers a jump to vehicle loading or dispatch.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using System;
using Mobile.Common;
using Garrafen.Core;
using Garrafen.Core.MasterData;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using System.Collections.Generic;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Login;
using Garrafen.Mobile.Login;
using Mobile.Common.Core;
using Android.App;
using System.Linq;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Garrafen.Core.FieldAcquisition;
using Garrafen.Mobile.Reports;

namespace Garrafen.Mobile.Routes
{
    public class BaseRoutesFragment : NestedFragment<MobileUser>
    {
        protected IRouteRepository _routeRepository;
        protected ListView RouteList;
        protected Spinner RouteTypeDropdown;
        /// <summary>
        /// Static, so one value is shared by every instance of this fragment and its subclasses.
        /// </summary>
        protected static Guid RouteMasterId;
        private IMobileFieldAcquisitionDocumentRepository _aquisitionRepo;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            SetTitle(Resource.String.vroutes);
            SetupViews(parent);

            // Resolved after the views are set up; until this runs, ShowCentre and IsRouteValid
            // would find null repositories.
            _routeRepository = Resolve<IRouteRepository>();
            _aquisitionRepo = Resolve<IMobileFieldAcquisitionDocumentRepository>();
        }

        private void SetupViews(View parent)
        {
            RouteList = parent.FindViewById<ListView>(Resource.Id.vlistView);
        }

        protected void ShowCentre(Guid routeid)
        {
            
            // The cast throws InvalidCastException if the repository returns a route object that
            // is not a MobileRoute.
            var route = (MobileRoute)_routeRepository.GetById(routeid, false);
            // Stored under typeof(MobileRoute) so the fragment shown next can read the selected
            // route from App state by that type.
            App.Put(route, typeof(MobileRoute));
            Activity.Show(typeof(Centres.CentreFragment));
          
        }

        public void UpdateOutletListOnSearch(string searchString)
        {

        }

        protected bool IsRouteValid(Guid id)
        {
            if (_aquisitionRepo.IsRouteDispatched(id) == false)
            {

                string errorMessage = @"Previous Routes Should be loaded and dispactched first, Before moving to this Route";

                // The callback runs when the alert is acted on; it picks the vehicle loading
                // screen if GoToFragment returns text containing "VehicleLoading", and otherwise
                // the dispatch screen.
                new global::Mobile.Common.Core.ErrorAlertBuilder(Activity).Build(errorMessage, new RoutePurchaseValidationException("Invalid Action,Validation Exception"), Resource.Drawable.Icon, () => {

                    if (_aquisitionRepo.GoToFragment(id).Contains("VehicleLoading"))
                    {
                        Activity.Show(typeof(LoadVehicleEntryFragment));
                        return;
                    }
                    Activity.Show(typeof(DispatchVehicle.DispatchVehicleFragment));
                }).Show();
             
              
                // Returns false at once, without waiting for the alert, so the caller must not
                // continue to the route.
                return false;
            }
            return true;
        }

        protected List<MobileRoute> UpdateNumberOfFarmersPerRoute(List<MobileRoute> routes)
        {
            foreach (var route in routes.ToList())
            {
            }

            return routes;
        }
    }
}

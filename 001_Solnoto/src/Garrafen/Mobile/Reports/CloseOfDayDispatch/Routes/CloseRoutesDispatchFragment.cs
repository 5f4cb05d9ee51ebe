/*
 * Lists the routes that have dispatches and opens a report for the tapped route. The report shown
 * depends on the ReportType already stored in App. A dispatch report opens the vehicle report, and
 * any other type is switched to the close-of-day dispatch report before the centres screen opens.
 * Either way the tapped route is put into App, where the next screen reads it.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Garrafen.Core;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Routes;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Reports.DispatchReport.VehicleReport;
using Android.Views;
using Android.Widget;
using Solnoto.Mobile.Core.Reports;
using Mobile.Common;

namespace Garrafen.Mobile.Reports.CloseOfDayDispatch.Routes
{
     class CloseRoutesDispatchFragment : BaseFragment<MobileUser>
     {
        private CloseRouteDispatchListAdapter _adapter;
        protected ListView _routesList;
        private bool _itemClickAttached;

        public CloseRoutesDispatchFragment() : base(true)
        {
        }

        public override void CreateChildViews(View parent, Android.OS.Bundle bundle)
        {
            SetupSearch(Resource.String.search_routes);
            SetTitle("Close Routes");
            _routesList = parent.FindViewById<ListView>(Resource.Id.route_list);
            // The flag is reset on each view creation, because the list view is found afresh and
            // has no click handler yet.
            _itemClickAttached = false;
            _adapter = new CloseRouteDispatchListAdapter(Activity,"Weight");


            SetUpViews();
        }

        private void SetUpViews(string search = "")
        {
            // Rebuilt on each call, including searches. A search keeps the routes whose name holds
            // the text as typed, in any case; whitespace-only text keeps every route.
            var routes = Resolve<Database>().Query<RouteDetails>(RouteDetails.GetAllRoutesWithDispatch);
            if (!string.IsNullOrEmpty(search.Trim()))
                routes = routes.Where(route => Regex.IsMatch(route.Name, Regex.Escape(search), RegexOptions.IgnoreCase)).ToList();
            _adapter.Initialise(null);
            _adapter.AddAll(routes);
            _routesList.Adapter = _adapter;
            _adapter.NotifyDataSetChanged();
            // The handler is added once per list view, so a search does not add another.
            if (_itemClickAttached)
                return;
            _itemClickAttached = true;
            _routesList.ItemClick += (sender, args) =>
            {
                var type = App.Get<ReportType>();
                // The position indexes the adapter's current routes, filtered if a search is
                // active, so the tapped row maps to the route shown in it.
                var route = _adapter.GetItem(args.Position);
                if (type == ReportType.DispatchReport)
                {
                    App.Put(route);
                    Activity.ShowRootFragment(typeof(VehicleReportFragment));
                }
                else
                {
                    // The report type is stored before the route, so the centres screen always
                    // opens as the close-of-day dispatch report, whatever type led here.
                    Activity.App.Put(ReportType.CloseOfDayDispatchReport);
                    App.Put(route);
                    Activity.ShowRootFragment(typeof(CloseOfDayDispatchReportFragment));
                }
            };
        }
      

        protected override void OnSearch(string text)
        {
            SetUpViews(text);
        }
    }
}

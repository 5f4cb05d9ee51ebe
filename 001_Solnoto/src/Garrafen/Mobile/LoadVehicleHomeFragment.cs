using Android.OS;
using Android.Views;
using Garrafen.Core.MasterData.Entities;
using Mobile.Common.Core;

namespace Garrafen.Mobile
{
    /// <summary>
    /// Vehicle loading opened from the loading entry: one tab picks the lots, the other shows the
    /// load and completes it. LoadVehicleFragment selects the second by its title once every lot is
    /// added, and LoadVehicleSummaryFragment the first once the load is emptied.
    /// </summary>
    public class LoadVehicleHomeFragment : TabbedFragment<MobileUser>
    {
        public override void CreateChildViews(View parent, Bundle bundle)
        {
            SetupTabs();
        }

        private void SetupTabs()
        {
            var viewId = Resource.Id.loadvehicle_summary_container;
            ShowNestedFragment(viewId, new LoadVehicleFragment());

            // Each selection builds a fresh fragment, so it reads the lots App holds at that
            // moment.
            AddTab(new TabModel(Resources.GetString(Resource.String.ACM_PANEL_VEHICLE_LOAD))
            {
                OnTabSelected = () => ShowNestedFragment(viewId, new LoadVehicleFragment())
            });

            AddTab(new TabModel(Resources.GetString(Resource.String.title_fragment_load_vehicle))
            {
                OnTabSelected = () => ShowNestedFragment(viewId, new LoadVehicleSummaryFragment())
            });
        }
    }
}

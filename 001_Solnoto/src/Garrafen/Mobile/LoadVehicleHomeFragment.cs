using Android.OS;
using Android.Views;
using Garrafen.Core.MasterData.Entities;
using Mobile.Common.Core;

namespace Garrafen.Mobile
{
    /// <summary>
    /// Vehicle loading opened from the loading entry: one tab picks the lots, the other shows the
    /// load and completes it. The first tab's title is the one LoadVehicleFragment and
    /// LoadVehicleSummaryFragment select through the tab host.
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

            AddTab(new TabModel(Resources.GetString(Resource.String.DISPATCH_HEADER))
            {
                OnTabSelected = () => ShowNestedFragment(viewId, new LoadVehicleSummaryFragment())
            });
        }
    }
}

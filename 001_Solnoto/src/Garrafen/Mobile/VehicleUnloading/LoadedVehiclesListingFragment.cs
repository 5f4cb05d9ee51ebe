/*
 * Shows the dispatch vehicle list under the title Loaded Vehicles and opens the unloading screen
 * for the vehicle a user taps.
 */
using Android.OS;
using Android.Views;
using Garrafen.Core.Dispatch;
using Garrafen.Core.MasterData;
using Android.Widget;
using Garrafen.Mobile.Login;
using Garrafen.Core.Login;
using Garrafen.Mobile.Dispatch;
using Garrafen.Mobile.DispatchVehicle;

namespace Garrafen.Mobile.VehicleUnloading
{
	public class LoadedVehiclesListingFragment : DispatchVehicleFragment
	{

		public override void CreateChildViews (View parent, Bundle bundle)
		{
			base.CreateChildViews (parent, bundle);
			SetTitle("Loaded Vehicles");
		}

		/// <summary>
		/// Does not call base.ListVehicles and ignores isDispatch; it only adds the tap handler.
		/// </summary>
		protected override void ListVehicles (bool isDispatch = false)
		{

			_vehiclesListView.ItemClick += delegate(object sender, AdapterView.ItemClickEventArgs e) { 

				var vehicle = _listAdapter.GetItem(e.Position);
				// The tapped vehicle is stored under VehicleSummary before the unloading fragment
				// is shown.
				App.Put(vehicle, typeof(VehicleSummary));
				Activity.Show(typeof(VehicleUnloadingFragment));

			};
		}

	}

}

using System;
using Android.Support.V4.App;
using Android.Bluetooth;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.App;
using Garrafen.Core.Login;
using Garrafen.Mobile.Login;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Garrafen.Mobile.WeighingScale
{
	/// <summary>
	/// Dialog that lists paired and discovered Bluetooth devices and saves the name of the one
	/// tapped as the weighing scale in the login settings.
	/// </summary>
	public class WeighingScaleSetup : DialogFragment
	{
		Context _context { get; set; }
		LoginSettingsRepository _repository { get; set; }
		LoginSettings _settings { get; set; }

		/// <summary>
		/// Settings are read once here, so a later save writes back this snapshot.
		/// </summary>
		public static WeighingScaleSetup NewInstance (Context context, LoginSettingsRepository repository)
		{
			var dialog = new WeighingScaleSetup () { 
				_context = context,
				_repository = repository
			};
			dialog._settings = dialog._repository.GetSettings ();
			return dialog;
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			if (_repository == null) {
				DismissAllowingStateLoss ();
			}
		}

		public override Dialog OnCreateDialog (Bundle savedInstanceState)
		{
			Dialog dialog = new Dialog (Activity);
			dialog.SetTitle (Resource.String.title_paired_devices);
			return dialog;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate (Resource.Layout.weighing_scale_setup, container, false);

			// These adapters are static, so they are shared by every open instance of this dialog
			// and by Receiver.
			pairedDevicesArrayAdapter = new ArrayAdapter<string> (Activity, Resource.Layout.device_name);
			newDevicesArrayAdapter = new ArrayAdapter<string> (Activity, Resource.Layout.device_name);

			// Find and set up the ListView for paired devices
			var pairedListView = view.FindViewById<ListView> (Resource.Id.paired_devices);
			pairedListView.Adapter = pairedDevicesArrayAdapter;
			pairedListView.ItemClick += DeviceListClick;

			// Find and set up the ListView for newly discovered devices
			var newDevicesListView = view.FindViewById<ListView> (Resource.Id.new_devices);
			newDevicesListView.Adapter = newDevicesArrayAdapter;
			newDevicesListView.ItemClick += DeviceListClick;


			// Register for broadcasts when a device is discovered
			receiver = new Receiver (this);
			var filter = new IntentFilter (BluetoothDevice.ActionFound);
			// The same receiver is registered for two actions and must be unregistered in
			// OnDestroy, or it keeps a reference to a dead activity.
			Activity.RegisterReceiver (receiver, filter);

			// Register for broadcasts when discovery has finished
			filter = new IntentFilter (BluetoothAdapter.ActionDiscoveryFinished);
			Activity.RegisterReceiver (receiver, filter);

			// Get the local Bluetooth adapter
			btAdapter = BluetoothAdapter.DefaultAdapter;

			// Get a set of currently paired devices
			var pairedDevices = btAdapter.BondedDevices;


			// If there are paired devices, add each one to the ArrayAdapter
			if (pairedDevices.Count > 0) {
				view.FindViewById(Resource.Id.title_paired_devices).Visibility = ViewStates.Visible;

				foreach (var device in pairedDevices) {
					pairedDevicesArrayAdapter.Add (device.Name + "\n" + device.Address);
				}

			} else {
				var noDevices = Resources.GetText (Resource.String.none_paired);
				pairedDevicesArrayAdapter.Add (noDevices);
			}

			// Initialize the button to perform device discovery
			scanButton = view.FindViewById<Button> (Resource.Id.button_scan);
			// The button stays disabled until the receiver sees discovery finish.
			scanButton.Click += (sender, e) => {
				DoDiscovery();
				(sender as View).Enabled = false;
				(sender as Button).SetText (Resource.String.btn_scanning);
			};

			return view;
		}

		public override void OnDestroy()
		{
			base.OnDestroy();

			// Make sure we're not doing discovery anymore
			if (btAdapter != null) {
				// Discovery keeps running after the dialog closes unless cancelled here.
				btAdapter.CancelDiscovery();
			}

			// Unregister broadcast listeners
			Activity.UnregisterReceiver(receiver);
		}

		public void Setup()
		{
			DoDiscovery();
		}

		private void DoDiscovery()
		{
			// Clearing first drops results from an earlier scan.
			newDevicesArrayAdapter.Clear();

			// Turn on sub-title for new devices
			Dialog.FindViewById(Resource.Id.title_new_devices).Visibility = ViewStates.Visible;

			// If we're already discovering, stop it
			if (btAdapter.IsDiscovering) {
				// Cancelling an active scan before starting lets a repeated request restart
				// discovery.
				btAdapter.CancelDiscovery();
			}

			// Request discover from BluetoothAdapter
			btAdapter.StartDiscovery ();
		}

		private void DeviceListClick(object sender, ListView.ItemClickEventArgs e)
		{
			// Cancel discovery because it's costly and we're about to connect
			btAdapter.CancelDiscovery();

			// The row text is "name\naddress", so the first part is the device name; the
			// placeholder row for no devices yields its whole text as the name.
			var arg1 = (e.View as TextView).Text;

			var info = arg1.ToString ();
			var sy = info.Split ('\n');
			_settings.WeighingScale = sy [0];
			_repository.Save (_settings);
			Dismiss ();
		}

		private static ArrayAdapter<string> pairedDevicesArrayAdapter;
		private static ArrayAdapter<string> newDevicesArrayAdapter;

		/// <summary>
		/// The BroadcastReceiver that listens for discovered devices and changes the title when
		/// discovery is finished
		/// </summary>
		public class Receiver : BroadcastReceiver
		{
			Activity _chat;
			WeighingScaleSetup _dialog;

			public Receiver (WeighingScaleSetup dialog)
			{
				_dialog = dialog;
				_chat = _dialog.Activity;
			}

			public override void OnReceive(Context context, Intent intent)
			{
				var action = intent.Action;

				// When discovery finds a device
				if (action == BluetoothDevice.ActionFound) {
					// Get the BluetoothDevice object from the Intent
					var device = (BluetoothDevice)intent.GetParcelableExtra(BluetoothDevice.ExtraDevice);

					// If it's already paired, skip it, because it's been listed already
					if (device.BondState != Bond.Bonded) {
						newDevicesArrayAdapter.Add(device.Name + "\n" + device.Address);
					}
					// When discovery is finished, change the Activity title
				} else if (action == BluetoothAdapter.ActionDiscoveryFinished) {
					_dialog.scanButton.SetText (Resource.String.btn_scan);
					_dialog.scanButton.Enabled = true;

					_chat.SetProgressBarIndeterminateVisibility (false);
					_chat.SetTitle (Resource.String.select_device);


					//Show no nearby
					if (newDevicesArrayAdapter.Count == 0) {
						String noDevices = _chat.Resources.GetText(Resource.String.none_found).ToString();
						newDevicesArrayAdapter.Add(noDevices);
					}
				}
			}
		}
		private Receiver receiver;
		private BluetoothAdapter btAdapter;
		internal Button scanButton;

		public const string EXTRA_DEVICE_ADDRESS = "device_address";
	}
}

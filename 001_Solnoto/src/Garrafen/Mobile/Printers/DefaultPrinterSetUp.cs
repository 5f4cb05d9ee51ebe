/*
 * Dialog fragment that lists paired Bluetooth devices and discovers new ones, saving a tapped
 * paired device's displayed name as the Bluetooth printer in the login settings. NewInstance
 * supplies the context, repository and settings. OnCreateView builds both lists, registers the
 * nested Receiver for discovery broadcasts and fills the paired list from the adapter's bonded
 * devices. Discovery starts from the scan button or from Setup, and Receiver adds each unbonded
 * device it hears about to the new-devices list, then resets the scan button when discovery ends.
 * Tapping an unpaired device only asks the user to pair it in system settings.
 */
using System;
using Garrafen.Core.Login;
using Garrafen.Mobile.Login;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Linq;

namespace Garrafen.Mobile.Printers
{
    public class DefaultPrinterSetUp : Android.Support.V4.App.DialogFragment
    {
        public const string EXTRA_DEVICE_ADDRESS = "device_address";

        private Context _context { get; set; }
        private LoginSettingsRepository _repository { get; set; }

        private LoginSettings _settings { get; set; }

        private BluetoothAdapter btAdapter;
        /// <summary>
        /// Static so the nested Receiver can add rows without a reference to the fragment. Each
        /// OnCreateView replaces both, so only the newest fragment's lists receive rows.
        /// </summary>
        private static ArrayAdapter<string> pairedDevicesArrayAdapter;
        private static ArrayAdapter<string> newDevicesArrayAdapter;
        private Receiver receiver;
        private Button scanButton;

        public static DefaultPrinterSetUp NewInstance(Context context, LoginSettingsRepository repository)
        {
            var frag = new DefaultPrinterSetUp
            {
                _context = context,
                _repository = repository
            };
            // Settings are read once here, and DeviceListClick changes this object and saves it.
            frag._settings = frag._repository.GetSettings();
            return frag;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A fragment the system recreates on its own is built without NewInstance, so it has
            // no repository and closes itself at once.
            if (_repository == null)
            {
                DismissAllowingStateLoss();
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = new Dialog(Activity);
            dialog.SetTitle(Resource.String.select_device);
           
            return dialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate(Resource.Layout.device_list, container, false);

            pairedDevicesArrayAdapter = new ArrayAdapter<String>(Activity, Resource.Layout.device_name);
            newDevicesArrayAdapter = new ArrayAdapter<String>(Activity, Resource.Layout.device_name);

            // Find and set up the ListView for paired devices
            var pairedListView = v.FindViewById<ListView>(Resource.Id.paired_devices);
            pairedListView.Adapter = pairedDevicesArrayAdapter;
            pairedListView.ItemClick += DeviceListClick;

            var newDevicesListView = v.FindViewById<ListView>(Resource.Id.new_devices);
            newDevicesListView.Adapter = newDevicesArrayAdapter;
            newDevicesListView.ItemClick += (sender, e)=>
            {
                // Discovery is cancelled first. A row whose text contains "No devices found" is
                // treated as the empty-list placeholder and gets no prompt. Tapping OK in the
                // prompt also closes this fragment, so the user reopens it after pairing.
                var item = e.View as TextView;
                var deviceName = item.Text;
                btAdapter.CancelDiscovery();
                if (!deviceName.Contains("No devices found"))
                {
                    new AlertDialog.Builder(_context)
                        .SetNeutralButton("OK", (a, b) =>
                        {
                            Dismiss();
                        })
                        .SetTitle("Please pair")
                        .SetMessage($"Kinly go to Settings >> Bluetooth >> {deviceName} and Pair, then try again")
                        .Show();
                }
            };

            // Register for broadcasts when a device is discovered
            this.receiver = new Receiver(this);
            IntentFilter filter = new IntentFilter(BluetoothDevice.ActionFound);
            // The same receiver handles both the found and the finished action, and OnDestroy
            // unregisters it.
            Activity.RegisterReceiver(this.receiver, filter);

            // Register for broadcasts when discovery has finished
            filter = new IntentFilter(BluetoothAdapter.ActionDiscoveryFinished);
            Activity.RegisterReceiver(this.receiver, filter);

            // Get the local Bluetooth adapter
            btAdapter = BluetoothAdapter.DefaultAdapter;

            // Get a set of currently paired devices
            ICollection<BluetoothDevice> pairedDevices = btAdapter.BondedDevices;

            // If there are paired devices, add each one to the ArrayAdapter
            if (pairedDevices.Count > 0)
            {
                // The header appears only when at least one device is bonded; otherwise the
                // none_paired text becomes the single row.
                v.FindViewById<View>(Resource.Id.title_paired_devices).Visibility = ViewStates.Visible;
                foreach (BluetoothDevice device in pairedDevices)
                {
                    // Rows hold device names, not addresses, and DeviceListClick saves whatever
                    // text the row shows.
                    pairedDevicesArrayAdapter.Add(device.Name);
                }
            }
            else
            {
                var noDevices = Resources.GetText(Resource.String.none_paired);
                pairedDevicesArrayAdapter.Add(noDevices);
            }

            // Find and set up the discover button
            scanButton = v.FindViewById<Button>(Resource.Id.button_scan);
            // The button stays disabled while scanning. Receiver turns it back on and restores its
            // text when discovery finishes.
            scanButton.Click += (sender, e) => {
                DoDiscovery();
                (sender as View).Enabled = false;
                (sender as Button).SetText(Resource.String.gp_dlg_btn_scanning);
            };

            return v;

        }  

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Make sure we're not doing discovery anymore
            if (btAdapter != null)
            {
                // btAdapter is set only in OnCreateView, so it is null if the fragment closes
                // before its view is made.
                btAdapter.CancelDiscovery();
            }

            // Unregister broadcast listeners
            Activity.UnregisterReceiver(this.receiver);
        }

        public void Setup()
        {
            // Needs OnCreateView to have run, since DoDiscovery uses btAdapter,
            // newDevicesArrayAdapter and the dialog's view, all set up there.
            DoDiscovery();
        }

        /// <summary>
        /// Start device discover with the BluetoothAdapter
        /// </summary>
        private void DoDiscovery()
        {
            // Turn on sub-title for new devices
            newDevicesArrayAdapter.Clear();
            // The list was just cleared, so each scan starts empty and any earlier placeholder row
            // is gone. A running scan is cancelled so StartDiscovery begins a fresh one.
            Dialog.FindViewById<View>(Resource.Id.title_new_devices).Visibility = ViewStates.Visible;
            // If we're already discovering, stop it
            if (btAdapter.IsDiscovering)
            {
                btAdapter.CancelDiscovery();
            }

            // Request discover from BluetoothAdapter
            btAdapter.StartDiscovery();
        }

        /// <summary>
        /// The on-click listener for all devices in the ListViews
        /// </summary>
        private void DeviceListClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Cancel discovery because it's costly and we're about to connect
            btAdapter.CancelDiscovery();
            // Save the chosen device and close the dialog
            var item = e.View as TextView;
            // The row text is the device name from BondedDevices, and that name is what is stored
            // in BluetoothPrinter. MasterPrinter later passes this value to EnsureDevice.
            var address = item.Text;

            _settings.BluetoothPrinter = address;
            
            System.Console.WriteLine("Device Adress is: " + _settings.BluetoothPrinter);

            // Saved at once, unlike BluetoothPrinterSetup, which waits for its save button.
            _repository.Save(_settings);
            Dismiss();
        }

        /// <summary>
        /// Holds the fragment for its scan button and caches the fragment's Activity at
        /// construction to reset the title when discovery ends.
        /// </summary>
        public class Receiver : BroadcastReceiver
        {
            private Activity _chat;
            private DefaultPrinterSetUp _dialog;

            public Receiver(DefaultPrinterSetUp dialog)
            {
                this._dialog = dialog;
                this._chat = dialog.Activity;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                var action = intent.Action;
                // When discovery finds a device
                if (action == BluetoothDevice.ActionFound)
                {
                    // Get the BluetoothDevice object from the Intent
                    BluetoothDevice device = (BluetoothDevice)intent.GetParcelableExtra(BluetoothDevice.ExtraDevice);
                    // If it's already paired, skip it, because it's been listed already
                    if (device.BondState != Bond.Bonded)
                    {
                        // Unnamed devices are listed by address. Each broadcast appends a row, so
                        // a device reported twice appears twice.
                        newDevicesArrayAdapter.Add(device.Name ?? device.Address);
                    }
                }
                // When discovery is finished, change the Activity title
                else if (action == BluetoothAdapter.ActionDiscoveryFinished)
                {
                    _dialog.scanButton.SetText(Resource.String.gp_dlg_btn_scan);
                    _dialog.scanButton.Enabled = true;
                    _chat.SetProgressBarIndeterminateVisibility(false);
                    _chat.SetTitle(Resource.String.gp_dlg_select_device);
                    // An empty list after a full scan means no unbonded device was found, so one
                    // placeholder row is added; DoDiscovery clears it on the next scan.
                    if (newDevicesArrayAdapter.Count == 0)
                    {

                        String noDevices = context.Resources.GetText(Resource.String.gp_dlg_none_found);
                        newDevicesArrayAdapter.Add(noDevices);
                    }
                }
            }
        }
    }


}

// Stand-in for Android.Bluetooth.BluetoothAdapter of Mono.Android: the phone's Bluetooth radio.
// Its devices are Phone.BluetoothDevices; a scan reports the unpaired ones as ActionFound
// broadcasts, then ActionDiscoveryFinished, once the app's current code has returned (see
// Phone.RunPendingUiWork).
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionDiscoveryFinished = "android.bluetooth.adapter.action.DISCOVERY_FINISHED";
        public const string ActionDiscoveryStarted = "android.bluetooth.adapter.action.DISCOVERY_STARTED";
        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";

        private bool _enabled = true;
        private bool _discovering;
        private int _scan;

        /// <summary>
        /// Stand-in only: Android gives its one adapter through DefaultAdapter; the phone makes it.
        /// </summary>
        public BluetoothAdapter()
        {
        }

        public static BluetoothAdapter DefaultAdapter
        {
            get { return Phone.BluetoothAdapter; }
        }

        public bool IsEnabled
        {
            get { return _enabled; }
        }

        public bool IsDiscovering
        {
            get { return _discovering; }
        }

        /// <summary>
        /// The paired devices; none while Bluetooth is off.
        /// </summary>
        public ICollection<BluetoothDevice> BondedDevices
        {
            get
            {
                if (!_enabled)
                    return new List<BluetoothDevice>();
                return Phone.BluetoothDevices.Where(d => d.BondState == Bond.Bonded).ToList();
            }
        }

        public bool Enable()
        {
            _enabled = true;
            return true;
        }

        public bool Disable()
        {
            CancelDiscovery();
            _enabled = false;
            return true;
        }

        /// <summary>
        /// Starts a scan; false while Bluetooth is off.
        /// </summary>
        public bool StartDiscovery()
        {
            if (!_enabled)
                return false;
            var scan = ++_scan;
            _discovering = true;
            Phone.Post(() =>
            {
                if (scan != _scan || !_discovering)
                    return;
                Phone.SendBroadcast(new Intent(ActionDiscoveryStarted));
                foreach (var device in Phone.BluetoothDevices.Where(d => d.BondState != Bond.Bonded).ToList())
                {
                    if (scan != _scan || !_discovering)
                        return;
                    Phone.SendBroadcast(new Intent(BluetoothDevice.ActionFound).PutExtra(BluetoothDevice.ExtraDevice, device));
                }
                if (scan != _scan || !_discovering)
                    return;
                _discovering = false;
                Phone.SendBroadcast(new Intent(ActionDiscoveryFinished));
            });
            return true;
        }

        /// <summary>
        /// Stops a running scan, which then reports ActionDiscoveryFinished.
        /// </summary>
        public bool CancelDiscovery()
        {
            if (!_enabled)
                return false;
            if (_discovering)
            {
                _discovering = false;
                _scan++;
                Phone.Post(() => Phone.SendBroadcast(new Intent(ActionDiscoveryFinished)));
            }
            return true;
        }
    }
}

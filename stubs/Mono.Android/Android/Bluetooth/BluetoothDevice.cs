// Stand-in for Android.Bluetooth.BluetoothDevice and Android.Bluetooth.Bond of Mono.Android: a
// remote device, made by the phone with its name, address and bond state; what it does when the
// app connects to it (a printer keeping the bytes it gets, a scale sending readings) is the
// phone's OpenConnection.
using System;
using System.IO;
using Android.OS;
using Android.Runtime;
using Java.Util;

namespace Android.Bluetooth
{
    public enum Bond
    {
        None = 10,
        Bonding = 11,
        Bonded = 12
    }

    public sealed class BluetoothDevice : Java.Lang.Object, IParcelable
    {
        public const string ActionFound = "android.bluetooth.device.action.FOUND";
        public const string ExtraDevice = "android.bluetooth.device.extra.DEVICE";

        private static readonly UUID SerialPort = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

        /// <summary>
        /// Stand-in only: Android gives devices through the adapter; the phone makes them.
        /// </summary>
        public BluetoothDevice(string name, string address, Bond bondState)
        {
            Name = name;
            Address = address;
            BondState = bondState;
        }

        public string Name { get; private set; }

        public string Address { get; private set; }

        public Bond BondState { get; set; }

        /// <summary>
        /// Stand-in only: the device's end of a connection to the service with that UUID, a
        /// stream the app reads the device's bytes from and writes its own to; null when the
        /// device does not answer (switched off or out of range). Default: none.
        /// </summary>
        public Func<UUID, Stream> OpenConnection { get; set; }

        public BluetoothSocket CreateRfcommSocketToServiceRecord(UUID uuid)
        {
            return new BluetoothSocket(this, uuid);
        }

        /// <summary>
        /// The hidden createRfcommSocket(int channel) that apps reach through JNI: a socket on
        /// the serial port service.
        /// </summary>
        [Register("createRfcommSocket", "(I)Landroid/bluetooth/BluetoothSocket;", "")]
        private BluetoothSocket CreateRfcommSocket(int channel)
        {
            return new BluetoothSocket(this, SerialPort);
        }

        public override string ToString()
        {
            return Address;
        }
    }
}

/*
 * Connects to a paired Bluetooth printer by name over an RFCOMM socket so that subclasses can
 * print through it. EnsureDevice first checks that a Bluetooth adapter exists and is enabled. It
 * then walks the bonded devices whose name equals deviceName, replacing the static Device and
 * Socket, which every printer instance shares. Every outcome is returned as a Result: success
 * carries an empty string, and failures carry the message constants defined here.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Bluetooth;
using Android.Runtime;
using Java.Lang;
using Java.Util;
using Mobile.Common.Util;
using Exception = System.Exception;
using UUID = Java.Util.UUID;

namespace Garrafen.Mobile.Util.Printers
{
    public abstract class BaseBluetoothPrinter
    {
        public const string BluetoothNotSupported = "Bluetooth is not supported on this device";
        public const string BluetoothNotEnabled = "Bluetooth needs to enabled on this device. Please switch on the printer as well";

        public const string BluetoothDeviceNotFound =
            "Unable to find bluetooth device {0}. It may be switched off or not paired to the phone";

        public const string BluetoothDeviceNotSetup =
            "No Printer has been set up. Go to settings from the side bar and choose a printer. Also ensure that you have only one type of printer paired to the phone. e.g. Having two DPP-250s paired to your phone will prevent the app from knowing which printer to use";

        public const string PrintModeNotSupported = "The selected printer does not support printing of Z-Reports";

        /// <summary>
        /// Static, so a socket opened through one instance is closed and replaced by the next
        /// EnsureDevice call on any instance.
        /// </summary>
        protected static BluetoothDevice Device;
        protected static BluetoothSocket Socket;

        public async Task<Result<string>> EnsureDevice(string deviceName)
        {
            try
            {
                BluetoothAdapter bluetoothAdapter = BluetoothAdapter.DefaultAdapter;
                if (bluetoothAdapter == null)
                    return Result<string>.Failure(BluetoothNotSupported, BluetoothNotSupported);
                if (!bluetoothAdapter.IsEnabled)
                    return Result<string>.Failure(BluetoothNotEnabled, BluetoothNotEnabled);

                // The device name must match exactly, including case.
                var devices = bluetoothAdapter.BondedDevices.Where(d => deviceName == d.Name);
                foreach (var device in devices)
                {
                    Device = device;
                    try
                    {
                        // Any earlier socket is closed before a new one replaces it.
                        Socket?.Close();
                        Socket = Device.CreateRfcommSocketToServiceRecord(
                            UUID.FromString("00001101-0000-1000-8000-00805F9B34FB"));

                        try
                        {
                            await Socket.ConnectAsync();
                        }
                        catch (Exception)
                        {
                            // When ConnectAsync throws, the device's createRfcommSocket(int)
                            // method is called through JNI with channel 1, and the new socket is
                            // connected synchronously.
                            var createSocketMethod = JNIEnv.GetMethodID(device.Class.Handle, "createRfcommSocket",
                                "(I)Landroid/bluetooth/BluetoothSocket;");
                            var socketHandle = JNIEnv.CallObjectMethod(device.Handle, createSocketMethod,
                                new JValue(1));
                            Socket = Java.Lang.Object.GetObject<BluetoothSocket>(socketHandle,
                                JniHandleOwnership.TransferLocalRef);
                            Socket.Connect();
                        }


                        // Only the first matching device decides the result, unless a caught
                        // exception leaves its socket still reporting connected.
                        if (!Socket.IsConnected)
                            return Result<string>.Failure(string.Format(BluetoothDeviceNotFound, deviceName),
                                BluetoothDeviceNotFound);

                        return Result<string>.Success(string.Empty);
                    }
                    catch (Java.IO.IOException ioex)
                    {
                        // The error is logged. A socket that still reports connected lets the loop
                        // try the next matching device; otherwise failure is returned at once.
                        Console.WriteLine(ioex.ToString());
                        if (!Socket.IsConnected)
                            return Result<string>.Failure(string.Format(BluetoothDeviceNotFound, deviceName),
                                BluetoothDeviceNotFound);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                        if (!Socket.IsConnected)
                            return Result<string>.Failure(string.Format(BluetoothDeviceNotFound, deviceName),
                                BluetoothDeviceNotFound);
                    }
                }

                // Reached when no bonded device has the name, or when the last match threw while
                // its socket stayed connected.
                return Result<string>.Failure(string.Format(BluetoothDeviceNotFound, deviceName),
                    BluetoothDeviceNotFound);
            }
            catch (Exception)
            {
                // Any other exception is turned into the same device-not-found failure.
                return Result<string>.Failure(string.Format(BluetoothDeviceNotFound, deviceName),
                    BluetoothDeviceNotFound);
            }
        }
    }
}

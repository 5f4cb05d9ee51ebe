/*
 * Connects to a Bluetooth scale on a background thread, which then reads until the stream ends.
 * State and the open socket are shared between callers and that thread under one lock. Connect,
 * Start and Stop first close any open socket. A reader thread whose socket was replaced or cleared
 * in this way exits without reporting anything, so only a connection that ends on its own reports
 * STATE_CONNECTION_LOST.
 */
using System;
using System.IO;
using System.Threading;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Java.Util;

namespace Garrafen.Mobile.Bluetooth
{
    /// <summary>
    /// Talks to a Bluetooth weighing scale over the serial port profile. It reports to its handler:
    /// state changes (Arg1 = the new state), each chunk of bytes read (Arg1 = count, Obj = bytes),
    /// the scale's name, and a "toast" text when a connection fails or ends.
    /// </summary>
    public class BluetoothChatService
    {
        /// <summary>
        /// The RFCOMM service record that the socket is opened against.
        /// </summary>
        private static readonly UUID SerialPortProfile = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");

        public enum ConnectionState
        {
            STATE_NONE = 0,
            STATE_CONNECTING = 1,
            STATE_CONNECTION_LOST = 2,
            STATE_CONNECTED = 3
        }

        private readonly Context _context;
        private readonly Handler _handler;
        /// <summary>
        /// Guards _state and _socket, which both the caller's thread and the reader thread change.
        /// </summary>
        private readonly object _gate = new object();
        private ConnectionState _state;
        private BluetoothSocket _socket;

        public BluetoothChatService(Context context, Handler handler)
        {
            _context = context;
            _handler = handler;
            _state = ConnectionState.STATE_NONE;
        }

        public ConnectionState GetState()
        {
            lock (_gate)
                return _state;
        }

        /// <summary>
        /// Drops any connection, ready for the next Connect.
        /// </summary>
        public void Start()
        {
            CloseSocket();
            SetState(ConnectionState.STATE_NONE);
        }

        /// <summary>
        /// Connects to the scale and keeps reading what it sends until the connection ends.
        /// </summary>
        public void Connect(BluetoothDevice device)
        {
            CloseSocket();
            SetState(ConnectionState.STATE_CONNECTING);
            // The blocking connect and the read loop run on this thread. As a background thread,
            // it does not keep the process alive.
            new Thread(() => Run(device)) { IsBackground = true, Name = "BluetoothChatService" }.Start();
        }

        public void Stop()
        {
            CloseSocket();
            SetState(ConnectionState.STATE_NONE);
        }

        private void Run(BluetoothDevice device)
        {
            BluetoothSocket socket;
            Stream input;
            try
            {
                socket = device.CreateRfcommSocketToServiceRecord(SerialPortProfile);
                socket.Connect();
                input = socket.InputStream;
            }
            catch (Exception)
            {
                // A failed connect goes back to STATE_NONE before the toast, so the handler sees
                // the state change first.
                SetState(ConnectionState.STATE_NONE);
                SendToast("Unable to connect device");
                return;
            }

            // The socket is stored only after Connect succeeds, which marks it as the live
            // connection that CloseSocket can close.
            lock (_gate)
                _socket = socket;
            var name = _handler.ObtainMessage((int)BlueToothMessageState.DeviceName);
            name.Data.PutString("device_name", device.Name);
            name.SendToTarget();
            SetState(ConnectionState.STATE_CONNECTED);

            var buffer = new byte[1024];
            try
            {
                int count;
                // Read returns 0 at the end of the stream. It throws once the socket is closed,
                // and the empty catch treats that as the end too.
                while ((count = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // The buffer is reused by the next Read while the handler may read the message
                    // later, so each message gets its own copy of exactly count bytes.
                    var chunk = new byte[count];
                    Array.Copy(buffer, chunk, count);
                    _handler.ObtainMessage((int)BlueToothMessageState.Read, count, -1, chunk).SendToTarget();
                }
            }
            catch (Exception)
            {
            }

            lock (_gate)
            {
                // A different or null _socket means Start, Stop or Connect closed this one on
                // purpose, so nothing is reported.
                if (_socket != socket)
                    return;
                _socket = null;
            }
            SetState(ConnectionState.STATE_CONNECTION_LOST);
            SendToast("Device connection ended");
        }

        private void SetState(ConnectionState state)
        {
            lock (_gate)
                _state = state;
            // The message is sent outside the lock, so the handler is never called while _gate is
            // held.
            _handler.ObtainMessage((int)BlueToothMessageState.StateChange, (int)state, -1).SendToTarget();
        }

        private void SendToast(string text)
        {
            // Toast texts travel under the DeviceConnected message code, with the text under the
            // "toast" key.
            var message = _handler.ObtainMessage((int)BlueToothMessageState.DeviceConnected);
            message.Data.PutString("toast", text);
            message.SendToTarget();
        }

        /// <summary>
        /// The socket is taken and cleared under the lock but closed outside it, so a slow Close
        /// does not block other threads. When nothing is open, nothing is closed.
        /// </summary>
        private void CloseSocket()
        {
            BluetoothSocket socket;
            lock (_gate)
            {
                socket = _socket;
                _socket = null;
            }
            if (socket != null)
                socket.Close();
        }
    }
}

// Stand-in for Android.Bluetooth.BluetoothSocket of Mono.Android: a connection to a remote device
// on one service; its streams are the device's end of the connection (BluetoothDevice's
// OpenConnection).
using System.IO;
using System.Threading.Tasks;
using Java.Util;

namespace Android.Bluetooth
{
    /// <summary>
    /// Connect opens the device's OpenConnection stream once and keeps it until Close disposes it.
    /// Unlike Android, InputStream and OutputStream both give that same stream, and ConnectAsync
    /// connects on the caller's thread, giving a finished or faulted task.
    /// </summary>
    public sealed class BluetoothSocket : Java.Lang.Object
    {
        private readonly BluetoothDevice _device;
        private readonly UUID _uuid;
        private Stream _connection;
        private bool _closed;

        internal BluetoothSocket(BluetoothDevice device, UUID uuid)
        {
            _device = device;
            _uuid = uuid;
        }

        public BluetoothDevice RemoteDevice
        {
            get { return _device; }
        }

        public bool IsConnected
        {
            get { return _connection != null && !_closed; }
        }

        public Stream InputStream
        {
            get { return Connection(); }
        }

        public Stream OutputStream
        {
            get { return Connection(); }
        }

        private Stream Connection()
        {
            if (!IsConnected)
                throw new Java.IO.IOException("socket not connected");
            return _connection;
        }

        /// <summary>
        /// Connects to the device; an IOException when the device does not answer, as on Android.
        /// </summary>
        public void Connect()
        {
            if (_closed)
                throw new Java.IO.IOException("socket closed");
            if (_connection != null)
                return;
            var open = _device.OpenConnection;
            var connection = open == null ? null : open(_uuid);
            if (connection == null)
                throw new Java.IO.IOException("read failed, socket might closed or timeout, read ret: -1");
            _connection = connection;
        }

        public Task ConnectAsync()
        {
            try
            {
                Connect();
                return Task.CompletedTask;
            }
            catch (Java.IO.IOException e)
            {
                return Task.FromException(e);
            }
        }

        public void Close()
        {
            if (_closed)
                return;
            _closed = true;
            if (_connection != null)
                _connection.Dispose();
        }
    }
}

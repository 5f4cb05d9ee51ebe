// The phone stand-in (stand-in only, no Mono.Android counterpart): the devices around the phone.
// - DeviceLink: the app's end of a Bluetooth connection (what BluetoothSocket.InputStream and
//   OutputStream give): bytes the device sends wait in packets, and each Read returns at most the
//   rest of one packet, as a slow serial link does; bytes the app writes go to the device. The
//   phone counts a link as busy while a packet is unread (by a reader that has read before, or
//   for at most a second) or while its reader is handling what it last read (from a Read that
//   returned data until its next Read): that is how the phone waits for a thread of the app that
//   reads the link.
// - ReceiptPrinter: a paired device that keeps every byte it receives (Text shows them as printed
//   text: ESC J feeds and ESC d feeds as line ends, the stored logo as "[logo]").
// - WeighingScale: a paired device that, on each connection and each new weight, sends its reading
//   as lines "  12.50 kg\r\n", enough of them in a row for the app to see a stable weight.
// - NfcCards: the tags a farmer's card can be (MIFARE Ultralight or Classic with "{CODE}" in its
//   data area, or an NDEF Text record).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Android.Bluetooth;
using Android.Nfc;
using Java.Util;

namespace PhoneStandIn
{
    public sealed class DeviceLink : Stream
    {
        private readonly object _gate = new object();
        private readonly Queue<byte[]> _packets = new Queue<byte[]>();
        private readonly Action<byte[]> _received;
        private readonly Action<DeviceLink> _closed;
        private int _offset;
        private bool _isClosed;
        private bool _readerHandling;
        private bool _everRead;
        private DateTime _unreadSince;

        /// <summary>
        /// received: gets what the app writes; closed: told when either end closes the link.
        /// </summary>
        public DeviceLink(Action<byte[]> received, Action<DeviceLink> closed)
        {
            _received = received;
            _closed = closed;
        }

        public bool IsClosed
        {
            get
            {
                lock (_gate)
                    return _isClosed;
            }
        }

        /// <summary>
        /// The device sends a packet to the app.
        /// </summary>
        public void Send(byte[] packet)
        {
            lock (_gate)
            {
                if (_isClosed || packet.Length == 0)
                    return;
                if (_packets.Count == 0)
                    _unreadSince = DateTime.UtcNow;
                _packets.Enqueue(packet);
                Monitor.PulseAll(_gate);
            }
        }

        /// <summary>
        /// Why the link keeps the phone waiting, or null (see the top of this file).
        /// </summary>
        public string Busy()
        {
            lock (_gate)
            {
                if (_isClosed)
                    return null;
                if (_readerHandling)
                    return "a reader of the app is handling what the device sent";
                if (_packets.Count > 0 && (_everRead || DateTime.UtcNow - _unreadSince < TimeSpan.FromSeconds(1)))
                    return "the device sent bytes the app has not read yet";
                return null;
            }
        }

        /// <summary>
        /// Waits for the device to send (the waiting thread does not count as working, see
        /// UiThread); 0 once the link is closed.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (_gate)
            {
                _readerHandling = false;
                if (_packets.Count == 0 && !_isClosed)
                {
                    var idle = UiThread.BeginIdle();
                    try
                    {
                        while (_packets.Count == 0 && !_isClosed)
                            Monitor.Wait(_gate);
                    }
                    finally
                    {
                        if (idle)
                            UiThread.EndIdle();
                    }
                }
                if (_packets.Count == 0 || count == 0)
                    return 0;
                var packet = _packets.Peek();
                var n = Math.Min(count, packet.Length - _offset);
                Array.Copy(packet, _offset, buffer, offset, n);
                _offset += n;
                if (_offset == packet.Length)
                {
                    _packets.Dequeue();
                    _offset = 0;
                    _unreadSince = DateTime.UtcNow;
                }
                _readerHandling = true;
                _everRead = true;
                return n;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (IsClosed)
                throw new Java.IO.IOException("Broken pipe");
            var bytes = new byte[count];
            Array.Copy(buffer, offset, bytes, 0, count);
            _received(bytes);
        }

        public override void Flush()
        {
        }

        protected override void Dispose(bool disposing)
        {
            lock (_gate)
            {
                if (_isClosed)
                    return;
                _isClosed = true;
                _readerHandling = false;
                Monitor.PulseAll(_gate);
            }
            _closed(this);
            base.Dispose(disposing);
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// What a paired device shares: its Bluetooth device and its open links.
    /// </summary>
    public abstract class PairedDevice
    {
        private static readonly UUID SerialPort = UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");
        private readonly List<DeviceLink> _links = new List<DeviceLink>();

        protected PairedDevice(string name, string address)
        {
            Device = new BluetoothDevice(name, address, Bond.Bonded);
            Device.OpenConnection = Open;
            SwitchedOn = true;
        }

        public BluetoothDevice Device { get; private set; }

        public string Name
        {
            get { return Device.Name; }
        }

        /// <summary>
        /// A device switched off does not answer a connection.
        /// </summary>
        public bool SwitchedOn { get; set; }

        /// <summary>
        /// The links open now.
        /// </summary>
        public IList<DeviceLink> Links
        {
            get
            {
                lock (_links)
                    return _links.ToList();
            }
        }

        public string Busy()
        {
            return Links.Select(l => l.Busy()).FirstOrDefault(r => r != null);
        }

        private Stream Open(UUID uuid)
        {
            if (!SwitchedOn || !SerialPort.Equals(uuid))
                return null;
            var link = new DeviceLink(Received, Closed);
            lock (_links)
                _links.Add(link);
            Connected(link);
            return link;
        }

        private void Closed(DeviceLink link)
        {
            lock (_links)
                _links.Remove(link);
        }

        protected virtual void Connected(DeviceLink link)
        {
        }

        protected virtual void Received(byte[] bytes)
        {
        }
    }

    public sealed class ReceiptPrinter : PairedDevice
    {
        private readonly List<byte> _bytes = new List<byte>();

        public ReceiptPrinter(string name, string address)
            : base(name, address)
        {
        }

        /// <summary>
        /// Every byte received, in order.
        /// </summary>
        public byte[] Bytes
        {
            get
            {
                lock (_bytes)
                    return _bytes.ToArray();
            }
        }

        /// <summary>
        /// The bytes as printed text (Latin-1): ESC J n (n &gt; 0) and ESC d n end a line, ESC 3 n
        /// and ESC @ print nothing, FS p n m (the stored logo) prints "[logo]" on a line, LF ends a
        /// line, CR prints nothing.
        /// </summary>
        public string Text
        {
            get
            {
                var bytes = Bytes;
                var text = new StringBuilder();
                for (var i = 0; i < bytes.Length; i++)
                {
                    var b = bytes[i];
                    if (b == 0x1B && i + 1 < bytes.Length)
                    {
                        var command = bytes[i + 1];
                        if ((command == 0x4A || command == 0x64) && i + 2 < bytes.Length)
                        {
                            if (bytes[i + 2] > 0 || command == 0x64)
                                text.Append('\n');
                            i += 2;
                        }
                        else if (command == 0x33 && i + 2 < bytes.Length)
                        {
                            i += 2;
                        }
                        else
                        {
                            i += 1;
                        }
                    }
                    else if (b == 0x1C && i + 3 < bytes.Length && bytes[i + 1] == 0x70)
                    {
                        if (text.Length > 0 && text[text.Length - 1] != '\n')
                            text.Append('\n');
                        text.Append("[logo]\n");
                        i += 3;
                    }
                    else if (b == '\n')
                    {
                        text.Append('\n');
                    }
                    else if (b >= 0x20)
                    {
                        text.Append((char)b);
                    }
                }
                return text.ToString();
            }
        }

        public void Clear()
        {
            lock (_bytes)
                _bytes.Clear();
        }

        protected override void Received(byte[] bytes)
        {
            lock (_bytes)
                _bytes.AddRange(bytes);
        }
    }

    public sealed class WeighingScale : PairedDevice
    {
        private decimal _weight;

        public WeighingScale(string name, string address)
            : base(name, address)
        {
        }

        /// <summary>
        /// The weight on the scale, in kg.
        /// </summary>
        public decimal Weight
        {
            get { return _weight; }
        }

        /// <summary>
        /// How many lines one reading takes: the app checks 5 readings and one more, or 17 and one
        /// more for the scale models it names BTM0102C2P and A969877.
        /// </summary>
        public int LinesPerReading
        {
            get { return Name.Contains("BTM0102C2P") || Name.Contains("A969877") ? 18 : 6; }
        }

        /// <summary>
        /// Puts a new weight on the scale; every open connection gets the new reading.
        /// </summary>
        public void Put(decimal kg)
        {
            _weight = kg;
            foreach (var link in Links)
                SendReading(link);
        }

        protected override void Connected(DeviceLink link)
        {
            SendReading(link);
        }

        private void SendReading(DeviceLink link)
        {
            var line = Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture, "  {0:0.00} kg\r\n", _weight));
            for (var i = 0; i < LinesPerReading; i++)
                link.Send(line);
        }
    }

    public enum NfcCardKind
    {
        /// <summary>A MIFARE Ultralight tag (64 pages) with "{CODE}" from page 4.</summary>
        Ultralight,

        /// <summary>A MIFARE Classic 1K tag with "{CODE}" from block 1, every sector's key A the app's.</summary>
        Classic,

        /// <summary>An NDEF tag whose first record is a Text record (language "en") holding the code.</summary>
        Ndef
    }

    public static class NfcCards
    {
        /// <summary>
        /// The MIFARE Classic key A the app authenticates with: the ASCII bytes of "XXXXXX"
        /// (MainActivity.GetVcAuthKeyForMifarClassic).
        /// </summary>
        public static readonly byte[] AppClassicKey = Encoding.ASCII.GetBytes("XXXXXX");

        /// <summary>
        /// The intent an NFC reader hands the activity with foreground dispatch on, for a card
        /// carrying the code.
        /// </summary>
        public static Android.Content.Intent Intent(string code, NfcCardKind kind, byte[] classicKey)
        {
            var id = new byte[7];
            new Random().NextBytes(id);
            var data = Encoding.ASCII.GetBytes("{" + code + "}");
            switch (kind)
            {
                case NfcCardKind.Classic:
                    var blocks = new byte[64 * 16];
                    Array.Copy(data, 0, blocks, 16, Math.Min(data.Length, 32));
                    for (var sector = 0; sector < 16; sector++)
                    {
                        var trailer = (sector * 4 + 3) * 16;
                        Array.Copy(classicKey ?? AppClassicKey, 0, blocks, trailer, 6);
                        blocks[trailer + 6] = 0xFF;
                        blocks[trailer + 7] = 0x07;
                        blocks[trailer + 8] = 0x80;
                        for (var k = 10; k < 16; k++)
                            blocks[trailer + k] = 0xFF;
                    }
                    var classic = new Tag(id, new[] { "android.nfc.tech.MifareClassic", "android.nfc.tech.NfcA" }, blocks);
                    return new Android.Content.Intent(NfcAdapter.ActionTechDiscovered).PutExtra(NfcAdapter.ExtraTag, classic);
                case NfcCardKind.Ndef:
                    var payload = new byte[3 + code.Length];
                    payload[0] = 2;
                    payload[1] = (byte)'e';
                    payload[2] = (byte)'n';
                    Encoding.ASCII.GetBytes(code, 0, code.Length, payload, 3);
                    var record = new NdefRecord(NdefRecord.TnfWellKnown, new[] { (byte)'T' }, new byte[0], payload);
                    var ndef = new Tag(id, new[] { "android.nfc.tech.Ndef", "android.nfc.tech.NfcA" }, new byte[0]);
                    return new Android.Content.Intent(NfcAdapter.ActionNdefDiscovered)
                        .PutExtra(NfcAdapter.ExtraTag, ndef)
                        .PutExtra(NfcAdapter.ExtraNdefMessages, new Android.OS.IParcelable[] { new NdefMessage(new[] { record }) });
                default:
                    var pages = new byte[64 * 4];
                    Array.Copy(id, 0, pages, 0, 7);
                    Array.Copy(data, 0, pages, 16, Math.Min(data.Length, pages.Length - 16));
                    var ultralight = new Tag(id, new[] { "android.nfc.tech.MifareUltralight", "android.nfc.tech.NfcA" }, pages);
                    return new Android.Content.Intent(NfcAdapter.ActionTechDiscovered).PutExtra(NfcAdapter.ExtraTag, ultralight);
            }
        }
    }
}

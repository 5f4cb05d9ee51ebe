// Stand-in for Android.Nfc.NdefMessage and Android.Nfc.NdefRecord of Mono.Android: an NDEF
// message and its records, as carried in an NDEF_DISCOVERED intent (ExtraNdefMessages).
using Android.OS;

namespace Android.Nfc
{
    public sealed class NdefMessage : Java.Lang.Object, IParcelable
    {
        private readonly NdefRecord[] _records;

        public NdefMessage(NdefRecord[] records)
        {
            // A null array throws IllegalArgumentException in this stub, and null records are
            // accepted, unlike Android, which throws NullPointerException in both cases.
            if (records == null || records.Length == 0)
                throw new Java.Lang.IllegalArgumentException("must have at least one record");
            _records = (NdefRecord[])records.Clone();
        }

        public NdefRecord[] GetRecords()
        {
            return (NdefRecord[])_records.Clone();
        }
    }

    public sealed class NdefRecord : Java.Lang.Object, IParcelable
    {
        public const short TnfEmpty = 0;
        public const short TnfWellKnown = 1;

        private readonly short _tnf;
        private readonly byte[] _type;
        private readonly byte[] _id;
        private readonly byte[] _payload;

        public NdefRecord(short tnf, byte[] type, byte[] id, byte[] payload)
        {
            _tnf = tnf;
            _type = (byte[])(type ?? new byte[0]).Clone();
            _id = (byte[])(id ?? new byte[0]).Clone();
            _payload = (byte[])(payload ?? new byte[0]).Clone();
        }

        public short Tnf
        {
            get { return _tnf; }
        }

        public byte[] GetId()
        {
            return (byte[])_id.Clone();
        }

        public byte[] GetPayload()
        {
            return (byte[])_payload.Clone();
        }
    }
}

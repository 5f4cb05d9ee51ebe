// Stand-in for Android.Nfc.Tag of Mono.Android: a card the reader found, made by the phone with
// its id, its technologies (names such as "android.nfc.tech.MifareClassic") and its memory (a
// MIFARE Classic's blocks of 16 bytes in order, sector trailers included; a MIFARE Ultralight's
// pages of 4 bytes in order).
using Android.OS;

namespace Android.Nfc
{
    public sealed class Tag : Java.Lang.Object, IParcelable
    {
        private readonly byte[] _id;
        private readonly string[] _techList;
        private readonly byte[] _memory;

        /// <summary>
        /// Stand-in only: Android makes tags when it reads them; here the phone does.
        /// </summary>
        public Tag(byte[] id, string[] techList, byte[] memory)
        {
            _id = (byte[])id.Clone();
            _techList = (string[])techList.Clone();
            _memory = memory;
        }

        public byte[] GetId()
        {
            return (byte[])_id.Clone();
        }

        public string[] GetTechList()
        {
            return (string[])_techList.Clone();
        }

        internal byte[] Memory
        {
            get { return _memory; }
        }

        internal bool Has(string tech)
        {
            return System.Array.IndexOf(_techList, tech) >= 0;
        }
    }
}

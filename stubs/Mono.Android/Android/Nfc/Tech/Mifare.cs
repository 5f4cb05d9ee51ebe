// Stand-in for Android.Nfc.Tech.MifareClassic, MifareUltralight, Ndef and NfcA of Mono.Android:
// the technologies of a tag, reading its memory (see Tag). A MIFARE Classic sector is read after
// it is authenticated with the key A kept in its trailer (the sector's last block, bytes 0 to 5).
using System.Collections.Generic;

namespace Android.Nfc.Tech
{
    public sealed class MifareClassic : Java.Lang.Object
    {
        public const int BlockSize = 16;

        private const string Name = "android.nfc.tech.MifareClassic";

        private readonly Tag _tag;
        private readonly HashSet<int> _authenticated = new HashSet<int>();
        private bool _connected;

        private MifareClassic(Tag tag)
        {
            _tag = tag;
        }

        /// <summary>
        /// The tag as a MIFARE Classic, or null when it is not one.
        /// </summary>
        public static MifareClassic Get(Tag tag)
        {
            return tag != null && tag.Has(Name) ? new MifareClassic(tag) : null;
        }

        public Tag Tag
        {
            get { return _tag; }
        }

        public bool IsConnected
        {
            get { return _connected; }
        }

        public int BlockCount
        {
            get { return _tag.Memory.Length / BlockSize; }
        }

        /// <summary>
        /// The first 32 sectors have 4 blocks, any after them 16 (the 4K card).
        /// </summary>
        public int SectorCount
        {
            get
            {
                var blocks = BlockCount;
                return blocks <= 128 ? blocks / 4 : 32 + (blocks - 128) / 16;
            }
        }

        public void Connect()
        {
            _connected = true;
        }

        public void Close()
        {
            _connected = false;
            _authenticated.Clear();
        }

        public int GetBlockCountInSector(int sectorIndex)
        {
            CheckSector(sectorIndex);
            return sectorIndex < 32 ? 4 : 16;
        }

        public int SectorToBlock(int sectorIndex)
        {
            CheckSector(sectorIndex);
            return sectorIndex < 32 ? sectorIndex * 4 : 128 + (sectorIndex - 32) * 16;
        }

        public int BlockToSector(int blockIndex)
        {
            CheckBlock(blockIndex);
            return blockIndex < 128 ? blockIndex / 4 : 32 + (blockIndex - 128) / 16;
        }

        /// <summary>
        /// True when the key is the sector's key A.
        /// </summary>
        public bool AuthenticateSectorWithKeyA(int sectorIndex, byte[] key)
        {
            CheckSector(sectorIndex);
            CheckConnected();
            var trailer = (SectorToBlock(sectorIndex) + GetBlockCountInSector(sectorIndex) - 1) * BlockSize;
            if (key == null || key.Length != 6)
                return false;
            for (var i = 0; i < 6; i++)
            {
                if (_tag.Memory[trailer + i] != key[i])
                {
                    _authenticated.Remove(sectorIndex);
                    return false;
                }
            }
            _authenticated.Add(sectorIndex);
            return true;
        }

        /// <summary>
        /// The block's 16 bytes; reading a sector that is not authenticated fails with an
        /// IOException, as on the phone.
        /// </summary>
        public byte[] ReadBlock(int blockIndex)
        {
            CheckBlock(blockIndex);
            CheckConnected();
            if (!_authenticated.Contains(BlockToSector(blockIndex)))
                throw new Java.IO.IOException("Transceive failed");
            var block = new byte[BlockSize];
            System.Array.Copy(_tag.Memory, blockIndex * BlockSize, block, 0, BlockSize);
            return block;
        }

        private void CheckConnected()
        {
            if (!_connected)
                throw new Java.Lang.IllegalStateException("Call connect() first!");
        }

        private void CheckSector(int sectorIndex)
        {
            if (sectorIndex < 0 || sectorIndex >= SectorCount)
                throw new Java.Lang.IndexOutOfBoundsException("sector out of bounds: " + sectorIndex);
        }

        private void CheckBlock(int blockIndex)
        {
            if (blockIndex < 0 || blockIndex >= BlockCount)
                throw new Java.Lang.IndexOutOfBoundsException("block out of bounds: " + blockIndex);
        }
    }

    public sealed class MifareUltralight : Java.Lang.Object
    {
        public const int PageSize = 4;

        private const string Name = "android.nfc.tech.MifareUltralight";

        private readonly Tag _tag;
        private bool _connected;

        private MifareUltralight(Tag tag)
        {
            _tag = tag;
        }

        /// <summary>
        /// The tag as a MIFARE Ultralight, or null when it is not one.
        /// </summary>
        public static MifareUltralight Get(Tag tag)
        {
            return tag != null && tag.Has(Name) ? new MifareUltralight(tag) : null;
        }

        public Tag Tag
        {
            get { return _tag; }
        }

        public bool IsConnected
        {
            get { return _connected; }
        }

        public void Connect()
        {
            _connected = true;
        }

        public void Close()
        {
            _connected = false;
        }

        /// <summary>
        /// 4 pages (16 bytes) from pageOffset, rolling over past the last page to the first, as
        /// the card does.
        /// </summary>
        public byte[] ReadPages(int pageOffset)
        {
            var pages = _tag.Memory.Length / PageSize;
            if (pageOffset < 0 || pageOffset >= pages)
                throw new Java.Lang.IndexOutOfBoundsException("page out of bounds: " + pageOffset);
            if (!_connected)
                throw new Java.Lang.IllegalStateException("Call connect() first!");
            var data = new byte[4 * PageSize];
            for (var i = 0; i < 4; i++)
                System.Array.Copy(_tag.Memory, ((pageOffset + i) % pages) * PageSize, data, i * PageSize, PageSize);
            return data;
        }
    }

    public sealed class Ndef : Java.Lang.Object
    {
        private Ndef()
        {
        }
    }

    public sealed class NfcA : Java.Lang.Object
    {
        private NfcA()
        {
        }
    }
}

// Stand-in for Java.Lang.String of Mono.Android: an immutable Java string.
using System;
using System.Text;

namespace Java.Lang
{
    public sealed class String : Object
    {
        private readonly string _value;

        public String(string original)
        {
            _value = original ?? throw new NullPointerException();
        }

        /// <summary>
        /// Decodes the bytes with the phone's default charset, UTF-8.
        /// </summary>
        public String(byte[] data)
            : this(data, 0, data == null ? 0 : data.Length)
        {
        }

        public String(byte[] data, int offset, int byteCount)
        {
            if (data == null)
                throw new NullPointerException();
            if (offset < 0 || byteCount < 0 || offset + byteCount > data.Length)
                throw new StringIndexOutOfBoundsException("offset=" + offset + " length=" + byteCount + " array=" + data.Length);
            _value = Encoding.UTF8.GetString(data, offset, byteCount);
        }

        public int Length()
        {
            return _value.Length;
        }

        public bool Contains(string cs)
        {
            if (cs == null)
                throw new NullPointerException();
            return _value.Contains(cs, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            var other = obj as String;
            return other != null && other._value == _value;
        }

        public override int GetHashCode()
        {
            // Hashes with .NET's string hash, which need not equal the s[0]*31^(n-1) + ... value
            // that Java's String.hashCode gives on the phone.
            return _value.GetHashCode();
        }

        public override string ToString()
        {
            return _value;
        }
    }
}

// Stand-in for Java.Util.UUID of Mono.Android: a 128-bit universally unique identifier.
using System;

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        private readonly Guid _value;

        private UUID(Guid value)
        {
            _value = value;
        }

        /// <summary>
        /// Parses the standard form "00001101-0000-1000-8000-00805F9B34FB" (either case); anything
        /// else is an IllegalArgumentException, as in Java.
        /// </summary>
        public static UUID FromString(string name)
        {
            if (name == null)
                throw new Java.Lang.NullPointerException();
            Guid value;
            if (!Guid.TryParseExact(name, "D", out value))
                throw new Java.Lang.IllegalArgumentException("Invalid UUID string: " + name);
            return new UUID(value);
        }

        public static UUID RandomUUID()
        {
            return new UUID(Guid.NewGuid());
        }

        public override bool Equals(object obj)
        {
            var other = obj as UUID;
            return other != null && other._value == _value;
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        /// <summary>
        /// Lower case, as Java writes it.
        /// </summary>
        public override string ToString()
        {
            return _value.ToString("D");
        }
    }
}

// Stand-in for Android.Graphics.Color of Mono.Android: an ARGB colour.
using System;
using System.Globalization;

namespace Android.Graphics
{
    /// <summary>
    /// The four channels are packed into one int, with alpha in the top byte.
    /// </summary>
    public struct Color
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public Color(int r, int g, int b)
            : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            _argb = ((a & 0xff) << 24) | ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff);
        }

        public static Color Black
        {
            get { return new Color(0, 0, 0); }
        }

        public static Color White
        {
            get { return new Color(255, 255, 255); }
        }

        public static Color Transparent
        {
            get { return new Color(0); }
        }

        public byte A
        {
            get { return (byte)(_argb >> 24); }
        }

        public byte R
        {
            get { return (byte)(_argb >> 16); }
        }

        public byte G
        {
            get { return (byte)(_argb >> 8); }
        }

        public byte B
        {
            get { return (byte)_argb; }
        }

        public int ToArgb()
        {
            return _argb;
        }

        /// <summary>
        /// "#RRGGBB" or "#AARRGGBB", as in a colour resource; anything else is an
        /// IllegalArgumentException, as on Android.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Android also accepts colour names such as "red"; this stub throws for them.
            uint value;
            if (colorString != null && colorString.StartsWith("#", StringComparison.Ordinal)
                && (colorString.Length == 7 || colorString.Length == 9)
                && uint.TryParse(colorString.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
                return new Color(colorString.Length == 7 ? (int)(value | 0xff000000) : (int)value);
            throw new Java.Lang.IllegalArgumentException("Unknown color");
        }

        public override string ToString()
        {
            return "#" + _argb.ToString("x8", CultureInfo.InvariantCulture);
        }
    }
}

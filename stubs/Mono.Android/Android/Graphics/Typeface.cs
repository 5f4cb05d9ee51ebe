// Stand-in for Android.Graphics.Typeface, Android.Graphics.TypefaceStyle and
// Android.Graphics.PaintFlags of Mono.Android: a font family and style.
using System;

namespace Android.Graphics
{
    [Flags]
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        /// <summary>
        /// TypefaceStyle has no BoldItalic member in this stub, unlike Mono.Android, where it is 3;
        /// Bold | Italic gives that same value.
        /// </summary>
        Italic = 2
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 0x01,
        UnderlineText = 0x08,
        StrikeThruText = 0x10
    }

    public sealed class Typeface : Java.Lang.Object
    {
        private static readonly Typeface DefaultTypeface = new Typeface("sans-serif", TypefaceStyle.Normal);
        private static readonly Typeface SerifTypeface = new Typeface("serif", TypefaceStyle.Normal);

        private readonly string _family;
        private readonly TypefaceStyle _style;

        private Typeface(string family, TypefaceStyle style)
        {
            _family = family;
            _style = style;
        }

        public static Typeface Default
        {
            get { return DefaultTypeface; }
        }

        public static Typeface Serif
        {
            get { return SerifTypeface; }
        }

        public string Family
        {
            get { return _family; }
        }

        public TypefaceStyle Style
        {
            get { return _style; }
        }

        public static Typeface Create(Typeface family, TypefaceStyle style)
        {
            return new Typeface((family ?? DefaultTypeface)._family, style);
        }
    }
}

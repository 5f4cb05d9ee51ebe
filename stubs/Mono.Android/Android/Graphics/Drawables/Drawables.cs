// Stand-in for Android.Graphics.Drawables.Drawable, ColorDrawable, LayerDrawable and ClipDrawable
// of Mono.Android: what a view's background is made of; a drawable keeps its level (a clip
// drawable shows that much of its inner drawable, 0 to 10000).
using Android.Views;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        private int _level;

        protected Drawable()
        {
        }

        public int Level
        {
            get { return _level; }
        }

        /// <summary>
        /// True when the level changed.
        /// </summary>
        public bool SetLevel(int level)
        {
            if (_level == level)
                return false;
            _level = level;
            return true;
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class LayerDrawable : Drawable
    {
        private readonly Drawable[] _layers;

        public LayerDrawable(Drawable[] layers)
        {
            _layers = (Drawable[])layers.Clone();
        }

        public int NumberOfLayers
        {
            get { return _layers.Length; }
        }

        public Drawable GetDrawable(int index)
        {
            return _layers[index];
        }
    }

    public enum ClipDrawableOrientation
    {
        Horizontal = 1,
        Vertical = 2
    }

    public class ClipDrawable : Drawable
    {
        private readonly Drawable _drawable;

        public ClipDrawable(Drawable drawable, GravityFlags gravity, ClipDrawableOrientation orientation)
        {
            _drawable = drawable;
        }

        public Drawable Drawable
        {
            get { return _drawable; }
        }
    }
}

// Stand-in for Android.Widget.FrameLayout, Android.Widget.LinearLayout (with its LayoutParams) and
// Android.Widget.Orientation of Mono.Android: view groups that keep their children and settings.
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context)
            : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context)
            : base(context)
        {
        }

        public Orientation Orientation { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public GravityFlags Gravity { get; set; }

            public float Weight { get; set; }
        }
    }
}

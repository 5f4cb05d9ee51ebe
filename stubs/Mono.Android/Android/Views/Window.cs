// Stand-in for Android.Views.Window and its enums (WindowFeatures, SoftInput) and
// Android.Views.GravityFlags of Mono.Android: an activity's or dialog's window, whose decor view
// (id android.R.id.content) holds the content view.
using System;
using Android.Content;
using Android.Widget;

namespace Android.Views
{
    public enum WindowFeatures
    {
        NoTitle = 1,
        IndeterminateProgress = 5
    }

    [Flags]
    public enum SoftInput
    {
        AdjustPan = 0x20
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 0x01,
        Left = 0x03,
        Right = 0x05,
        CenterVertical = 0x10,
        Top = 0x30,
        Bottom = 0x50,
        Center = 0x11
    }

    public class Window : Java.Lang.Object
    {
        private readonly Context _context;
        private readonly FrameLayout _decorView;

        public Window(Context context)
        {
            _context = context;
            _decorView = new FrameLayout(context) { Id = Resource.Id.Content };
        }

        public Context Context
        {
            get { return _context; }
        }

        /// <summary>
        /// The top of the window's view tree; its one child is the content view.
        /// </summary>
        public View DecorView
        {
            get { return _decorView; }
        }

        public void SetContentView(View view)
        {
            _decorView.RemoveAllViews();
            if (view != null)
                _decorView.AddView(view);
        }

        public View FindViewById(int id)
        {
            return _decorView.FindViewById(id);
        }

        /// <summary>
        /// The window's size means nothing on a phone that draws no pixels.
        /// </summary>
        public void SetLayout(int width, int height)
        {
        }
    }
}

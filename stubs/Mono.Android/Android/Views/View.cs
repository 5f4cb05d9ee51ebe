// Stand-in for Android.Views.View, Android.Views.IViewParent and Android.Views.ViewStates of
// Mono.Android: a view keeps its state (id, visibility, enabled, tag, layout parameters,
// background) and raises Click when PerformClick is called, as a tap does.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public interface IViewParent : IJavaObject
    {
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        private readonly Context _context;
        private int _id = NoId;
        private ViewStates _visibility = ViewStates.Visible;
        private bool _enabled = true;
        private bool _clickable;
        private Java.Lang.Object _tag;
        private ViewGroup.LayoutParams _layoutParameters;
        private Drawable _background;
        private IViewParent _parent;

        public View(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Raised by PerformClick; a view with a click handler is clickable.
        /// </summary>
        public event EventHandler Click
        {
            add
            {
                // As in Mono.Android, the first handler replaces a listener the platform set.
                _platformClick = null;
                _click += value;
                _clickable = true;
            }
            remove
            {
                _click -= value;
            }
        }

        private EventHandler _click;
        private EventHandler _platformClick;

        public Context Context
        {
            get { return _context; }
        }

        public virtual int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public virtual ViewStates Visibility
        {
            get { return _visibility; }
            set { _visibility = value; }
        }

        public virtual bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public virtual bool Clickable
        {
            get { return _clickable; }
            set { _clickable = value; }
        }

        public virtual Java.Lang.Object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public virtual ViewGroup.LayoutParams LayoutParameters
        {
            get { return _layoutParameters; }
            set { _layoutParameters = value; }
        }

        public string ContentDescription { get; set; }

        public Drawable Background
        {
            get { return _background; }
            set { _background = value; }
        }

        public IViewParent Parent
        {
            get { return _parent; }
        }

        internal void SetParent(IViewParent parent)
        {
            _parent = parent;
        }

        public virtual void SetBackgroundColor(Color color)
        {
            _background = new ColorDrawable(color);
        }

        /// <summary>
        /// Calls the click handlers, as Android's performClick does (it does not look at Enabled or
        /// Visibility: a user cannot tap a disabled or hidden view, so the phone checks that
        /// before). True when there was a handler.
        /// </summary>
        public virtual bool PerformClick()
        {
            var click = _platformClick ?? _click;
            if (click == null)
                return false;
            click(this, EventArgs.Empty);
            return true;
        }

        public View FindViewById(int id)
        {
            return id == NoId ? null : FindViewTraversal(id);
        }

        /// <summary>
        /// The view with that id in this view's tree, or null; a view of another type is an
        /// InvalidCastException, as Mono.Android's JavaCast gives.
        /// </summary>
        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        /// <summary>
        /// A listener the platform sets itself (Java's setOnClickListener): it takes the place of
        /// the Click handlers until the app adds one.
        /// </summary>
        internal void SetPlatformClickListener(EventHandler listener)
        {
            _click = null;
            _platformClick = listener;
            _clickable = true;
        }

        internal virtual View FindViewTraversal(int id)
        {
            return id == _id ? this : null;
        }
    }
}

// Stand-in for Android.Views.ViewGroup (with its LayoutParams and MarginLayoutParams) of
// Mono.Android: a view that holds child views in order; FindViewById searches them depth first.
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public abstract class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context)
            : base(context)
        {
        }

        public virtual int ChildCount
        {
            get { return _children.Count; }
        }

        public virtual View GetChildAt(int index)
        {
            return index < 0 || index >= ChildCount ? null : _children[index];
        }

        public void AddView(View child)
        {
            AddView(child, -1);
        }

        /// <summary>
        /// A child that already has a parent is refused, as on Android.
        /// </summary>
        public virtual void AddView(View child, int index)
        {
            if (child == null)
                throw new Java.Lang.IllegalArgumentException("Cannot add a null child view to a ViewGroup");
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.SetParent(this);
            // An index past the last child appends the child here; Android throws
            // IndexOutOfBoundsException for it.
            if (index < 0 || index > _children.Count)
                _children.Add(child);
            else
                _children.Insert(index, child);
        }

        public void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child, -1);
        }

        /// <summary>
        /// Adds a child as the group's own layout does (an adapter view adds its rows so).
        /// </summary>
        protected void AddViewInLayout(View child)
        {
            // No null check: a null child gives NullReferenceException here, where Android's
            // addViewInLayout throws IllegalArgumentException.
            child.SetParent(this);
            _children.Add(child);
        }

        protected void RemoveAllViewsInLayout()
        {
            foreach (var child in _children)
                child.SetParent(null);
            _children.Clear();
        }

        public virtual void RemoveView(View view)
        {
            if (_children.Remove(view))
                view.SetParent(null);
        }

        public virtual void RemoveAllViews()
        {
            RemoveAllViewsInLayout();
        }

        internal override View FindViewTraversal(int id)
        {
            if (id == Id)
                return this;
            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}

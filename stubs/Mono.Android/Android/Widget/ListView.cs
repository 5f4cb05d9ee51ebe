// Stand-in for Android.Widget.AbsListView, Android.Widget.ListView, Android.Widget.ChoiceMode and
// Android.Widget.ScrollState of Mono.Android: a list shows its header views, then one row per
// adapter item (from the adapter's GetView); the rows are made again when they are next looked at
// after the adapter's items changed. Positions count the header rows, as on Android.
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Views;

namespace Android.Widget
{
    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2
    }

    public enum ScrollState
    {
        Idle = 0,
        TouchScroll = 1,
        Fling = 2
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        private readonly HashSet<int> _checked = new HashSet<int>();
        private IOnScrollListener _scrollListener;
        private ChoiceMode _choiceMode;

        protected AbsListView(Context context)
            : base(context)
        {
        }

        public ChoiceMode ChoiceMode
        {
            get { return _choiceMode; }
            set
            {
                _choiceMode = value;
                _checked.Clear();
            }
        }

        public int CheckedItemPosition
        {
            get
            {
                if (_choiceMode != ChoiceMode.Single || _checked.Count != 1)
                    return InvalidPosition;
                foreach (var position in _checked)
                    return position;
                return InvalidPosition;
            }
        }

        public void SetOnScrollListener(IOnScrollListener l)
        {
            _scrollListener = l;
        }

        /// <summary>
        /// In single choice mode checking a row unchecks the others; with no choice mode nothing
        /// is checked.
        /// </summary>
        public void SetItemChecked(int position, bool value)
        {
            if (_choiceMode == ChoiceMode.None || position < 0)
                return;
            if (value && _choiceMode == ChoiceMode.Single)
                _checked.Clear();
            if (value)
                _checked.Add(position);
            else
                _checked.Remove(position);
        }

        public bool IsItemChecked(int position)
        {
            return _checked.Contains(position);
        }

        /// <summary>
        /// A tap on a row checks it in a choice mode, then calls the handlers.
        /// </summary>
        public override bool PerformItemClick(View view, int position, long id)
        {
            if (_choiceMode == ChoiceMode.Single)
                SetItemChecked(position, true);
            else if (_choiceMode == ChoiceMode.Multiple)
                SetItemChecked(position, !IsItemChecked(position));
            return base.PerformItemClick(view, position, id);
        }

        /// <summary>
        /// Scrolls so that the row at position is the first shown; the scroll listener hears of
        /// it, with every row from there to the end as visible. (A list in touch mode selects
        /// nothing, so no ItemSelected follows.)
        /// </summary>
        public override void SetSelection(int position)
        {
            var count = Count;
            if (count == 0 || _scrollListener == null)
                return;
            var first = System.Math.Max(0, System.Math.Min(position, count - 1));
            _scrollListener.OnScroll(this, first, count - first, count);
        }

        public abstract void InvalidateViews();

        public interface IOnScrollListener : IJavaObject
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);

            void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState);
        }
    }

    public class ListView : AbsListView
    {
        private readonly List<View> _headers = new List<View>();
        private readonly Observer _observer;
        private IListAdapter _adapter;
        private bool _rowsStale = true;

        public ListView(Context context)
            : base(context)
        {
            _observer = new Observer(this);
        }

        /// <summary>
        /// The adapter as it was set (Android wraps it when the list has header views; positions
        /// still count the headers).
        /// </summary>
        public override IListAdapter Adapter
        {
            get { return _adapter; }
            set
            {
                if (_adapter != null)
                    _adapter.UnregisterDataSetObserver(_observer);
                _adapter = value;
                if (_adapter != null)
                    _adapter.RegisterDataSetObserver(_observer);
                _rowsStale = true;
            }
        }

        public override int Count
        {
            get { return _headers.Count + (_adapter == null ? 0 : _adapter.Count); }
        }

        public int HeaderViewsCount
        {
            get { return _headers.Count; }
        }

        public void AddHeaderView(View v)
        {
            _headers.Add(v);
            _rowsStale = true;
        }

        public override Java.Lang.Object GetItemAtPosition(int position)
        {
            return position < _headers.Count ? null : base.GetItemAtPosition(position - _headers.Count);
        }

        public override long GetItemIdAtPosition(int position)
        {
            return position < _headers.Count ? InvalidPosition : base.GetItemIdAtPosition(position - _headers.Count);
        }

        /// <summary>
        /// The rows: header views first, then the adapter's views.
        /// </summary>
        public override int ChildCount
        {
            get
            {
                LayoutRows();
                return base.ChildCount;
            }
        }

        public override View GetChildAt(int index)
        {
            LayoutRows();
            return base.GetChildAt(index);
        }

        public override void InvalidateViews()
        {
            _rowsStale = true;
        }

        private void LayoutRows()
        {
            if (!_rowsStale)
                return;
            _rowsStale = false;
            RemoveAllViewsInLayout();
            foreach (var header in _headers)
                AddViewInLayout(header);
            var count = _adapter == null ? 0 : _adapter.Count;
            for (var position = 0; position < count; position++)
                AddViewInLayout(_adapter.GetView(position, null, this));
        }

        private sealed class Observer : DataSetObserver
        {
            private readonly ListView _list;

            public Observer(ListView list)
            {
                _list = list;
            }

            public override void OnChanged()
            {
                _list._rowsStale = true;
            }

            public override void OnInvalidated()
            {
                _list._rowsStale = true;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Mobile.Common.Core.Data;

namespace Mobile.Common.Core.Views
{
    /// <summary>
    /// A list adapter that loads its rows from a data source a page of PageSize rows at a time:
    /// the first page when initialised, the next whenever the list is scrolled to its end (it is
    /// the list's scroll listener), until a page comes back short.
    /// </summary>
    public abstract class FixedSizeListAdapter<T> : BaseAdapter<T>, AbsListView.IOnScrollListener
    {
        private const int PageSize = 25;

        /// <summary>
        /// android.R.style.Theme_DeviceDefault_Light_Dialog_Alert.
        /// </summary>
        private const int DialogTheme = Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert;

        private readonly Context _context;
        private readonly List<T> _items = new List<T>();
        private IDataSource<T> _dataSource;
        private View _emptyView;
        private int _nextPage;
        private bool _allLoaded = true;

        protected FixedSizeListAdapter(Context context)
        {
            _context = context;
        }

        public override int Count
        {
            get { return _items.Count; }
        }

        public override T this[int position]
        {
            get { return _items[position]; }
        }

        public new T GetItem(int position)
        {
            return _items[position];
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public void Initialise(IDataSource<T> dataSource)
        {
            Initialise(dataSource, null);
        }

        /// <summary>
        /// Shows the rows of dataSource from its first page on, in place of the rows shown so far.
        /// emptyView, if given, is shown while there are no rows.
        /// </summary>
        public void Initialise(IDataSource<T> dataSource, View emptyView)
        {
            _dataSource = dataSource;
            _emptyView = emptyView;
            _items.Clear();
            _nextPage = 0;
            _allLoaded = dataSource == null;
            LoadNextPage();
            NotifyDataSetChanged();
        }

        public void AddAll(List<T> items)
        {
            _items.AddRange(items);
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _items.Clear();
            NotifyDataSetChanged();
        }

        public override void NotifyDataSetChanged()
        {
            if (_emptyView != null)
                _emptyView.Visibility = _items.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
            base.NotifyDataSetChanged();
        }

        /// <summary>
        /// The list shows its last row: the next page is loaded.
        /// </summary>
        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            if (_allLoaded || firstVisibleItem + visibleItemCount < totalItemCount)
                return;
            if (LoadNextPage())
                NotifyDataSetChanged();
        }

        public void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
        {
        }

        /// <summary>
        /// Asks a yes/no question over the list; the answer runs onYes or onNo (either may be
        /// null).
        /// </summary>
        public void ConfirmDialog(ViewGroup parent, string title, string message, Action onYes, Action onNo)
        {
            var context = parent != null && parent.Context != null ? parent.Context : _context;
            var builder = Build.VERSION.SdkInt >= BuildVersionCodes.N
                ? new AlertDialog.Builder(context, DialogTheme)
                : new AlertDialog.Builder(context);
            builder.SetTitle(title);
            builder.SetMessage(message);
            builder.SetPositiveButton("Yes", (sender, e) =>
            {
                if (onYes != null)
                    onYes();
            });
            builder.SetNegativeButton("No", (sender, e) =>
            {
                if (onNo != null)
                    onNo();
            });
            builder.SetCancelable(false);
            builder.Show();
        }

        /// <summary>
        /// Adds the next page's rows; false when there were none.
        /// </summary>
        private bool LoadNextPage()
        {
            if (_allLoaded)
                return false;
            var page = _dataSource.Fetch(_nextPage, PageSize) ?? new List<T>();
            _nextPage++;
            if (page.Count < PageSize)
                _allLoaded = true;
            _items.AddRange(page);
            return page.Count > 0;
        }
    }
}

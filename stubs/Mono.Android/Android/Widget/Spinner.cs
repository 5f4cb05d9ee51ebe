// Stand-in for Android.Widget.Spinner of Mono.Android: shows the selected item of its adapter.
// Setting an adapter with items selects the first; SetSelection picks another (as the user does).
using Android.Content;
using Android.Database;
using Android.Views;

namespace Android.Widget
{
    public class Spinner : AdapterView<ISpinnerAdapter>
    {
        private readonly Observer _observer;
        private ISpinnerAdapter _adapter;

        public Spinner(Context context)
            : base(context)
        {
            _observer = new Observer(this);
        }

        public override ISpinnerAdapter Adapter
        {
            get { return _adapter; }
            set
            {
                if (_adapter != null)
                    _adapter.UnregisterDataSetObserver(_observer);
                _adapter = value;
                if (_adapter != null)
                    _adapter.RegisterDataSetObserver(_observer);
                SetSelectedPosition(Count > 0 ? 0 : InvalidPosition);
            }
        }

        /// <summary>
        /// The title of the list the user picks from.
        /// </summary>
        public string Prompt { get; set; }

        /// <summary>
        /// The view that shows the selected item, made by the adapter.
        /// </summary>
        public override View SelectedView
        {
            get
            {
                var position = SelectedItemPosition;
                return _adapter == null || position < 0 ? null : _adapter.GetView(position, null, this);
            }
        }

        /// <summary>
        /// A position outside the items is ignored.
        /// </summary>
        public override void SetSelection(int position)
        {
            if (position >= 0 && position < Count)
                SetSelectedPosition(position);
        }

        public void SetSelection(int position, bool animate)
        {
            SetSelection(position);
        }

        /// <summary>
        /// When the items change the selection stays where it was if it still exists, otherwise
        /// it moves to the first item, or to none.
        /// </summary>
        private void ItemsChanged()
        {
            var count = Count;
            var position = SelectedItemPosition;
            if (count == 0)
                SetSelectedPosition(InvalidPosition);
            else if (position < 0 || position >= count)
                SetSelectedPosition(0);
        }

        private sealed class Observer : DataSetObserver
        {
            private readonly Spinner _spinner;

            public Observer(Spinner spinner)
            {
                _spinner = spinner;
            }

            public override void OnChanged()
            {
                _spinner.ItemsChanged();
            }

            public override void OnInvalidated()
            {
                _spinner.ItemsChanged();
            }
        }
    }
}

// Stand-in for Android.App.Dialog of Mono.Android: a window over the screen. Its window's content
// (id android.R.id.content) holds a title (id android.R.id.title, hidden while empty or after
// RequestWindowFeature(NoTitle)) above the dialog's own views. Show and Dismiss set IsShowing and
// keep Phone.ShowingDialogs up to date; Cancel (the Back key on a cancelable dialog) raises
// CancelEvent, then dismisses.
using System;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private readonly Context _context;
        private readonly Window _window;
        private readonly LinearLayout _frame;
        private readonly TextView _title;
        private readonly FrameLayout _content;
        private bool _created;
        private bool _shown;
        private bool _hidden;
        private bool _cancelable = true;
        private bool _canceledOnTouchOutside = true;
        private bool _noTitle;

        public Dialog(Context context)
            : this(context, 0)
        {
        }

        public Dialog(Context context, int themeResId)
        {
            _context = themeResId == 0 ? context : new ContextThemeWrapper(context, themeResId);
            _window = new Window(_context);
            _frame = new LinearLayout(_context) { Orientation = Orientation.Vertical };
            _title = new TextView(_context) { Id = Resource.Id.Title, Visibility = ViewStates.Gone };
            _content = new FrameLayout(_context);
            _frame.AddView(_title);
            _frame.AddView(_content);
            _window.SetContentView(_frame);
        }

        public event EventHandler ShowEvent;

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        public Context Context
        {
            get { return _context; }
        }

        public Window Window
        {
            get { return _window; }
        }

        public LayoutInflater LayoutInflater
        {
            get { return LayoutInflater.From(_context); }
        }

        public bool IsShowing
        {
            get { return _shown && !_hidden; }
        }

        /// <summary>
        /// Stand-in only: whether the Back key cancels the dialog.
        /// </summary>
        public bool Cancelable
        {
            get { return _cancelable; }
        }

        /// <summary>
        /// Stand-in only: whether a touch outside the dialog cancels it.
        /// </summary>
        public bool CanceledOnTouchOutside
        {
            get { return _canceledOnTouchOutside; }
        }

        public virtual void SetTitle(string title)
        {
            _title.Text = title;
            _title.Visibility = _noTitle || string.IsNullOrEmpty(title) ? ViewStates.Gone : ViewStates.Visible;
        }

        public virtual void SetTitle(int titleId)
        {
            SetTitle(_context.Resources.GetString(titleId));
        }

        public void SetCancelable(bool flag)
        {
            _cancelable = flag;
        }

        /// <summary>
        /// Cancelable on a touch outside also makes the dialog cancelable, as on Android.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
            if (cancel)
                _cancelable = true;
            _canceledOnTouchOutside = cancel;
        }

        public bool RequestWindowFeature(int featureId)
        {
            if (featureId == (int)WindowFeatures.NoTitle)
            {
                _noTitle = true;
                _title.Visibility = ViewStates.Gone;
            }
            return true;
        }

        public void SetContentView(int layoutResID)
        {
            SetContentView(LayoutInflater.Inflate(layoutResID, _content, false));
        }

        public void SetContentView(View view)
        {
            _content.RemoveAllViews();
            if (view != null)
                _content.AddView(view);
        }

        public View FindViewById(int id)
        {
            return _window.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)_window.FindViewById(id);
        }

        /// <summary>
        /// Called the first time the dialog is shown, to build its views (an AlertDialog lays out
        /// its parts here).
        /// </summary>
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// Puts the dialog on screen (again, after Hide); showing a dialog that is on screen does
        /// nothing.
        /// </summary>
        public virtual void Show()
        {
            if (_shown)
            {
                if (_hidden)
                {
                    _hidden = false;
                    OnScreen(true);
                }
                return;
            }
            if (!_created)
            {
                _created = true;
                OnCreate(null);
            }
            _shown = true;
            _hidden = false;
            OnScreen(true);
            var handler = ShowEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Takes the dialog off the screen without dismissing it; Show brings it back.
        /// </summary>
        public void Hide()
        {
            if (!_shown || _hidden)
                return;
            _hidden = true;
            OnScreen(false);
        }

        /// <summary>
        /// Takes the dialog away and raises DismissEvent once the current code has returned (as on
        /// Android, which posts the dismiss message); dismissing a dialog that is not shown does
        /// nothing.
        /// </summary>
        public virtual void Dismiss()
        {
            if (!_shown)
                return;
            _shown = false;
            _hidden = false;
            OnScreen(false);
            var handler = DismissEvent;
            if (handler != null)
                Phone.Post(() => handler(this, EventArgs.Empty));
        }

        private void OnScreen(bool onScreen)
        {
            var dialogs = Phone.ShowingDialogs;
            lock (dialogs)
            {
                if (onScreen)
                    dialogs.Add(this);
                else
                    dialogs.Remove(this);
            }
        }

        public virtual void Cancel()
        {
            var handler = CancelEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
            Dismiss();
        }

        /// <summary>
        /// The Back key: cancels a cancelable dialog.
        /// </summary>
        public virtual void OnBackPressed()
        {
            if (_cancelable)
                Cancel();
        }
    }
}

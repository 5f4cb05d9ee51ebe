// Stand-in for Android.App.AlertDialog and AlertDialog.Builder of Mono.Android: a dialog with a
// title, a message (id android.R.id.message), a list of items (android.R.id.list), a view of the
// app's own (android.R.id.custom) and up to three buttons (android.R.id.button1 positive, button2
// negative, button3 neutral); each part is hidden until it is given. Pressing a button or picking
// an item calls its handler, then dismisses the dialog.
using System;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        private readonly TextView _message;
        private readonly ListView _list;
        private readonly FrameLayout _custom;
        private readonly Button _positive;
        private readonly Button _negative;
        private readonly Button _neutral;
        private EventHandler<DialogClickEventArgs> _itemHandler;

        protected AlertDialog(Context context)
            : this(context, 0)
        {
        }

        protected AlertDialog(Context context, int themeResId)
            : base(context, themeResId)
        {
            var parts = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            _message = new TextView(Context) { Id = Resource.Id.Message, Visibility = ViewStates.Gone };
            _list = new ListView(Context) { Id = Resource.Id.List, Visibility = ViewStates.Gone };
            _custom = new FrameLayout(Context) { Id = Resource.Id.Custom, Visibility = ViewStates.Gone };
            var buttons = new LinearLayout(Context) { Orientation = Orientation.Horizontal };
            _neutral = NewButton(Resource.Id.Button3);
            _negative = NewButton(Resource.Id.Button2);
            _positive = NewButton(Resource.Id.Button1);
            parts.AddView(_message);
            parts.AddView(_list);
            parts.AddView(_custom);
            buttons.AddView(_neutral);
            buttons.AddView(_negative);
            buttons.AddView(_positive);
            parts.AddView(buttons);
            SetContentView(parts);
            _list.ItemClick += (sender, e) =>
            {
                if (_itemHandler != null)
                    _itemHandler(this, new DialogClickEventArgs(e.Position));
                Dismiss();
            };
        }

        private Button NewButton(int id)
        {
            return new Button(Context) { Id = id, Visibility = ViewStates.Gone };
        }

        /// <summary>
        /// The list of items, when the dialog has one.
        /// </summary>
        public ListView ListView
        {
            get { return _list; }
        }

        public void SetMessage(string message)
        {
            _message.Text = message;
            // An empty message hides the message view here, just as null does; Android hides it
            // only for a null message and shows an empty text view for an empty string.
            _message.Visibility = string.IsNullOrEmpty(message) ? ViewStates.Gone : ViewStates.Visible;
        }

        public void SetView(View view)
        {
            _custom.RemoveAllViews();
            if (view != null)
                _custom.AddView(view);
            _custom.Visibility = view == null ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// The positive button.
        /// </summary>
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler)
        {
            SetButton((int)DialogButtonType.Positive, text, handler);
        }

        /// <summary>
        /// whichButton is a DialogButtonType; the handler may be null (the button then only
        /// dismisses the dialog). A button with an empty text is not shown, as on Android. A
        /// Click handler the app adds to the button later replaces this (no dismiss then).
        /// </summary>
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = GetButton(whichButton);
            if (button == null)
                throw new Java.Lang.IllegalArgumentException("Button does not exist");
            button.Text = text;
            button.Visibility = string.IsNullOrEmpty(text) ? ViewStates.Gone : ViewStates.Visible;
            button.SetPlatformClickListener((sender, e) =>
            {
                if (handler != null)
                    handler(this, new DialogClickEventArgs(whichButton));
                Dismiss();
            });
        }

        public Button GetButton(int whichButton)
        {
            switch (whichButton)
            {
                case (int)DialogButtonType.Positive:
                    return _positive;
                case (int)DialogButtonType.Negative:
                    return _negative;
                case (int)DialogButtonType.Neutral:
                    return _neutral;
                default:
                    return null;
            }
        }

        internal void SetItems(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler)
        {
            _list.Adapter = adapter;
            _list.Visibility = adapter == null ? ViewStates.Gone : ViewStates.Visible;
            _itemHandler = handler;
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private readonly int _themeResId;
            private string _title;
            private string _message;
            private View _view;
            private IListAdapter _adapter;
            private EventHandler<DialogClickEventArgs> _itemHandler;
            private string _positiveText;
            private EventHandler<DialogClickEventArgs> _positiveHandler;
            private string _negativeText;
            private EventHandler<DialogClickEventArgs> _negativeHandler;
            private string _neutralText;
            private EventHandler<DialogClickEventArgs> _neutralHandler;
            private bool _cancelable = true;

            public Builder(Context context)
                : this(context, 0)
            {
            }

            public Builder(Context context, int themeResId)
            {
                _context = context;
                _themeResId = themeResId;
            }

            public Context Context
            {
                get { return _context; }
            }

            public Builder SetTitle(string title)
            {
                _title = title;
                return this;
            }

            public Builder SetTitle(int titleId)
            {
                return SetTitle(_context.Resources.GetString(titleId));
            }

            public Builder SetMessage(string message)
            {
                _message = message;
                return this;
            }

            public Builder SetMessage(int messageId)
            {
                return SetMessage(_context.Resources.GetString(messageId));
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _positiveText = text;
                _positiveHandler = handler;
                return this;
            }

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetPositiveButton(_context.Resources.GetString(textId), handler);
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _negativeText = text;
                _negativeHandler = handler;
                return this;
            }

            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetNegativeButton(_context.Resources.GetString(textId), handler);
            }

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _neutralText = text;
                _neutralHandler = handler;
                return this;
            }

            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return SetNeutralButton(_context.Resources.GetString(textId), handler);
            }

            /// <summary>
            /// A list of items; picking one calls the handler with its position as Which.
            /// </summary>
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                return SetAdapter(new ArrayAdapter<string>(_context, Resource.Layout.SelectDialogItem, items), handler);
            }

            public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler)
            {
                _adapter = adapter;
                _itemHandler = handler;
                return this;
            }

            public Builder SetView(View view)
            {
                _view = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                _cancelable = cancelable;
                return this;
            }

            /// <summary>
            /// A new dialog with everything set so far; the builder can make more.
            /// </summary>
            public virtual AlertDialog Create()
            {
                var dialog = new AlertDialog(_context, _themeResId);
                Apply(dialog);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }

            internal void Apply(AlertDialog dialog)
            {
                if (_title != null)
                    dialog.SetTitle(_title);
                if (_message != null)
                    dialog.SetMessage(_message);
                if (_view != null)
                    dialog.SetView(_view);
                if (_adapter != null)
                    dialog.SetItems(_adapter, _itemHandler);
                if (_positiveText != null)
                    dialog.SetButton((int)DialogButtonType.Positive, _positiveText, _positiveHandler);
                if (_negativeText != null)
                    dialog.SetButton((int)DialogButtonType.Negative, _negativeText, _negativeHandler);
                if (_neutralText != null)
                    dialog.SetButton((int)DialogButtonType.Neutral, _neutralText, _neutralHandler);
                dialog.SetCancelable(_cancelable);
                dialog.SetCanceledOnTouchOutside(_cancelable);
            }
        }
    }
}

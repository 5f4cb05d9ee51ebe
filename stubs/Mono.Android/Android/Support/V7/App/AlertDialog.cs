// Stand-in for Android.Support.V7.App.AlertDialog and its Builder of Mono.Android (appcompat v7):
// the same alert dialog as Android.App.AlertDialog, under the support library's name.
using System;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.App
{
    public class AlertDialog : Android.App.AlertDialog
    {
        protected AlertDialog(Context context)
            : base(context)
        {
        }

        protected AlertDialog(Context context, int themeResId)
            : base(context, themeResId)
        {
        }

        public new class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private readonly int _themeResId;
            private readonly Android.App.AlertDialog.Builder _parts;

            /// <summary>
            /// A theme of 0 is kept as 0 here; the support library's one-argument Builder looks up
            /// the default alert dialog theme for it instead.
            /// </summary>
            public Builder(Context context)
                : this(context, 0)
            {
            }

            public Builder(Context context, int themeResId)
            {
                _context = context;
                _themeResId = themeResId;
                _parts = new Android.App.AlertDialog.Builder(context, themeResId);
            }

            /// <summary>
            /// Gives back the context the Builder was made with; the support library's Builder
            /// gives a wrapper of it themed for its dialogs.
            /// </summary>
            public Context Context
            {
                get { return _context; }
            }

            public Builder SetTitle(string title)
            {
                _parts.SetTitle(title);
                return this;
            }

            public Builder SetTitle(int titleId)
            {
                _parts.SetTitle(titleId);
                return this;
            }

            public Builder SetMessage(string message)
            {
                _parts.SetMessage(message);
                return this;
            }

            public Builder SetMessage(int messageId)
            {
                _parts.SetMessage(messageId);
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _parts.SetPositiveButton(text, handler);
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _parts.SetNegativeButton(text, handler);
                return this;
            }

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _parts.SetNeutralButton(text, handler);
                return this;
            }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                _parts.SetItems(items, handler);
                return this;
            }

            public Builder SetView(View view)
            {
                _parts.SetView(view);
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                _parts.SetCancelable(cancelable);
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context, _themeResId);
                _parts.Apply(dialog);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}

// Stand-in for the text and button widgets of Mono.Android (Android.Widget.TextView, EditText,
// Button, CompoundButton, CheckBox, ImageView): each keeps what is set on it; the user's typing is
// the phone setting Text, a tap is PerformClick.
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        private string _text = "";

        public TextView(Context context)
            : base(context)
        {
            TextSize = 14f;
        }

        /// <summary>
        /// Raised after every change of Text (typing is the phone setting Text).
        /// </summary>
        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// Never null: setting null gives the empty text, as on Android. Every setting raises
        /// TextChanged.
        /// </summary>
        public virtual string Text
        {
            get { return _text; }
            set
            {
                var before = _text.Length;
                _text = value ?? "";
                var handler = TextChanged;
                if (handler != null)
                    handler(this, new TextChangedEventArgs(_text, 0, before, _text.Length));
            }
        }

        public string Hint { get; set; }

        /// <summary>
        /// The error shown beside the field; null clears it.
        /// </summary>
        public string Error { get; set; }

        public GravityFlags Gravity { get; set; }

        public float TextSize { get; set; }

        public Typeface Typeface { get; set; }

        public PaintFlags PaintFlags { get; set; }

        public InputTypes InputType { get; set; }

        public void SetText(int resid)
        {
            Text = Content.Res.Resources.Current.GetText(resid);
        }

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = Typeface.Create(tf, style);
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context)
            : base(context)
        {
            InputType = InputTypes.ClassText;
        }
    }

    public class Button : TextView
    {
        public Button(Context context)
            : base(context)
        {
            Clickable = true;
        }
    }

    public abstract class CompoundButton : Button
    {
        private bool _checked;

        protected CompoundButton(Context context)
            : base(context)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>
        /// Setting a new value raises CheckedChange; setting the same value does not.
        /// </summary>
        public virtual bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                var handler = CheckedChange;
                if (handler != null)
                    handler(this, new CheckedChangeEventArgs(value));
            }
        }

        public virtual void Toggle()
        {
            Checked = !_checked;
        }

        /// <summary>
        /// A tap toggles the button, then calls the click handlers.
        /// </summary>
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; private set; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context)
            : base(context)
        {
        }
    }

    public class ImageView : View
    {
        private int _imageAlpha = 255;

        public ImageView(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Stand-in only: the drawable resource last set, 0 for none.
        /// </summary>
        public int ImageResource { get; private set; }

        public int ImageAlpha
        {
            get { return _imageAlpha; }
            set { _imageAlpha = value; }
        }

        public void SetImageResource(int resId)
        {
            ImageResource = resId;
        }

        public void SetAlpha(int alpha)
        {
            _imageAlpha = alpha;
        }
    }
}

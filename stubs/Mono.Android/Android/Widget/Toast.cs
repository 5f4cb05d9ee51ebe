// Stand-in for Android.Widget.Toast and Android.Widget.ToastLength of Mono.Android: a shown toast's
// text is added to Phone.Toasts and written to the phone's log.
using System;
using Android.App;
using Android.Content;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        private string _text;
        private ToastLength _duration;

        public Toast(Context context)
        {
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(context) { _text = text ?? "", _duration = duration };
        }

        public static Toast MakeText(Context context, int resId, ToastLength duration)
        {
            return MakeText(context, Content.Res.Resources.Current.GetText(resId), duration);
        }

        public ToastLength Duration
        {
            get { return _duration; }
            set { _duration = value; }
        }

        public void SetText(string s)
        {
            _text = s ?? "";
        }

        /// <summary>
        /// Unlike Android, nothing is drawn here, and a toast made by the constructor and given no
        /// view does not throw on Show; its text is only recorded and logged.
        /// </summary>
        public void Show()
        {
            lock (Phone.Toasts)
                Phone.Toasts.Add(_text);
            Console.Error.WriteLine("I/Toast: {0}", _text);
        }
    }
}

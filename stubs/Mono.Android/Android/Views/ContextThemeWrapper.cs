// Stand-in for Android.Views.ContextThemeWrapper of Mono.Android: a context with a theme (the
// theme is kept, not applied; the phone draws no pixels).
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        private readonly int _themeResId;

        public ContextThemeWrapper()
            : base((Context)null)
        {
        }

        public ContextThemeWrapper(Context @base, int themeResId)
            : base(@base)
        {
            _themeResId = themeResId;
        }

        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public int ThemeResId
        {
            get { return _themeResId; }
        }
    }
}

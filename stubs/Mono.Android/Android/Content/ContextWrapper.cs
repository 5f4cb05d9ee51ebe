// Stand-in for Android.Content.ContextWrapper of Mono.Android: a context that wraps another (the
// base of activities, services and the application).
using System;
using Android.Runtime;

namespace Android.Content
{
    public class ContextWrapper : Context
    {
        private readonly Context _baseContext;

        public ContextWrapper(Context @base)
        {
            _baseContext = @base;
        }

        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Context BaseContext
        {
            get { return _baseContext; }
        }
    }
}

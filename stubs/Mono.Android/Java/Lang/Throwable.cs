// Stand-in for Java.Lang.Throwable and Java.Lang.Exception of Mono.Android: a managed exception
// with a Java peer.
using System;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Throwable", DoNotGenerateAcw = true)]
    public class Throwable : System.Exception, IJavaObject
    {
        private IntPtr _handle;

        public Throwable(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        /// <summary>
        /// A Throwable raised by managed code (a stand-in of the platform) gets a Java object of
        /// its own, as one made in Java would have.
        /// </summary>
        public Throwable(string message)
            : base(message)
        {
            SetHandle(JNIEnv.StartCreateInstance(GetType(), "(Ljava/lang/String;)V"), JniHandleOwnership.TransferLocalRef);
        }

        public virtual string LocalizedMessage
        {
            get { return Message; }
        }

        public IntPtr Handle
        {
            get { return _handle; }
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return IntPtr.Zero; }
        }

        protected virtual Type ThresholdType
        {
            get { return typeof(Throwable); }
        }

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            _handle = Object.Adopt(this, value, transfer);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_handle != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(_handle);
            _handle = IntPtr.Zero;
        }
    }

    [Register("java/lang/Exception", DoNotGenerateAcw = true)]
    public class Exception : Throwable
    {
        public Exception(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public Exception(string message)
            : base(message)
        {
        }
    }
}

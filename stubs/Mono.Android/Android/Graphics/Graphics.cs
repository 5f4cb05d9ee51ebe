// Stand-in for Android.Graphics.PointF and Android.Graphics.Canvas of Mono.Android: managed
// peers of the phone's Java classes (Jvm.Graphics).
using System;
using Android.Runtime;

namespace Android.Graphics
{
    /// <summary>
    /// Each constructor creates its Java object through JNIEnv. X and Y read the phone's
    /// Jvm.Graphics.PointF peer, not a JNI field.
    /// </summary>
    [Register("android/graphics/PointF", DoNotGenerateAcw = true)]
    public class PointF : Java.Lang.Object
    {
        protected PointF(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public unsafe PointF(float x, float y)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            JValue* args = stackalloc JValue[2];
            args[0] = new JValue(x);
            args[1] = new JValue(y);
            SetHandle(JNIEnv.StartCreateInstance("android/graphics/PointF", "(FF)V", args), JniHandleOwnership.TransferLocalRef);
        }

        public float X
        {
            get { return ((Jvm.Graphics.PointF)JNIEnv.GetJavaObject(Handle)).X; }
        }

        public float Y
        {
            get { return ((Jvm.Graphics.PointF)JNIEnv.GetJavaObject(Handle)).Y; }
        }
    }

    [Register("android/graphics/Canvas", DoNotGenerateAcw = true)]
    public class Canvas : Java.Lang.Object
    {
        protected Canvas(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Canvas()
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            SetHandle(JNIEnv.StartCreateInstance("android/graphics/Canvas", "()V"), JniHandleOwnership.TransferLocalRef);
        }
    }
}

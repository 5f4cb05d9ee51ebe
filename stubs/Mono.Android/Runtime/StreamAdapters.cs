// Stand-ins for the stream adapters of Mono.Android: a .NET stream handed to Java becomes a
// java.io stream that reads from or writes to it, and a java.io stream handed back is the .NET
// stream again.
using System;
using System.IO;

namespace Android.Runtime
{
    public static class InputStreamAdapter
    {
        public static IntPtr ToLocalJniHandle(Stream value)
        {
            return value == null ? IntPtr.Zero : JNIEnv.NewReference(new Jvm.IO.InputStream(value));
        }
    }

    public static class OutputStreamAdapter
    {
        public static IntPtr ToLocalJniHandle(Stream value)
        {
            return value == null ? IntPtr.Zero : JNIEnv.NewReference(new Jvm.IO.OutputStream(value));
        }
    }

    public static class InputStreamInvoker
    {
        public static Stream FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var stream = JNIEnv.GetJavaObject(handle) as Jvm.IO.InputStream;
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JNIEnv.DeleteLocalRef(handle);
            return stream == null ? null : stream.BaseStream;
        }
    }

    public static class OutputStreamInvoker
    {
        public static Stream FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var stream = JNIEnv.GetJavaObject(handle) as Jvm.IO.OutputStream;
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JNIEnv.DeleteLocalRef(handle);
            return stream == null ? null : stream.BaseStream;
        }
    }
}

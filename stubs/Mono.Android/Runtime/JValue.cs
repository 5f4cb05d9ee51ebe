// Stand-in for Android.Runtime.JValue of Mono.Android: one JNI argument, a primitive or an object
// handle, kept in 8 bytes so that callers can stackalloc it.
using System;

namespace Android.Runtime
{
    public struct JValue
    {
        internal long Value;

        public JValue(bool value)
        {
            Value = value ? 1 : 0;
        }

        public JValue(int value)
        {
            Value = value;
        }

        public JValue(long value)
        {
            Value = value;
        }

        public JValue(float value)
        {
            Value = BitConverter.SingleToInt32Bits(value);
        }

        public JValue(IntPtr handle)
        {
            Value = (long)handle;
        }

        public JValue(IJavaObject value)
        {
            Value = value == null ? 0 : (long)value.Handle;
        }
    }
}

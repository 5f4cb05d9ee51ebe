// Stand-in for Java.Lang.Class of Mono.Android: a Java class, whose handle the JNI takes in
// GetMethodID.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        public Class(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
    }
}

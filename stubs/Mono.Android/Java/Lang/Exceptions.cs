// Stand-in for the java.lang exceptions of Mono.Android that the app catches or the platform
// stand-ins throw: IllegalArgumentException, IllegalStateException, NullPointerException,
// ClassCastException, IndexOutOfBoundsException, StringIndexOutOfBoundsException.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class RuntimeException : Exception
    {
        /// <summary>
        /// This handle constructor is public here and in each class below, where Mono.Android
        /// declares these constructors protected.
        /// </summary>
        public RuntimeException(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public RuntimeException(string message)
            : base(message)
        {
        }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public IllegalArgumentException(string message)
            : base(message)
        {
        }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public IllegalStateException(string message)
            : base(message)
        {
        }
    }

    public class NullPointerException : RuntimeException
    {
        public NullPointerException(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public NullPointerException()
            : base((string)null)
        {
        }
    }

    public class ClassCastException : RuntimeException
    {
        public ClassCastException(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public ClassCastException(string message)
            : base(message)
        {
        }
    }

    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public IndexOutOfBoundsException(string message)
            : base(message)
        {
        }
    }

    public class StringIndexOutOfBoundsException : IndexOutOfBoundsException
    {
        public StringIndexOutOfBoundsException(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public StringIndexOutOfBoundsException(string message)
            : base(message)
        {
        }
    }
}

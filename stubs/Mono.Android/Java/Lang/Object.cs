// Stand-in for Java.Lang.Object of Mono.Android: a managed object with a Java peer, reached
// through its JNI handle.
using System;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject
    {
        private IntPtr _handle;

        /// <summary>
        /// A managed class that Java may call back gets a Java object of its own.
        /// </summary>
        public Object()
        {
            SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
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
            get { return typeof(Object); }
        }

        /// <summary>
        /// Keeps a global reference of its own and becomes the Java object's managed peer; a
        /// transferred local reference is deleted.
        /// </summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            _handle = Adopt(this, value, transfer);
        }

        internal static IntPtr Adopt(IJavaObject peer, IntPtr value, JniHandleOwnership transfer)
        {
            if (value == IntPtr.Zero)
                return IntPtr.Zero;
            var handle = transfer == JniHandleOwnership.TransferGlobalRef ? value : JNIEnv.NewGlobalRef(value);
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JNIEnv.DeleteLocalRef(value);
            JNIEnv.RegisterPeer(JNIEnv.GetJavaObject(handle), peer);
            return handle;
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return (T)GetObject(handle, transfer, typeof(T));
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        /// <summary>
        /// The managed peer of the Java object when it has one; otherwise a new wrapper of the
        /// most derived bound type that fits, or the invoker of an interface or abstract class.
        /// </summary>
        internal static object GetObject(IntPtr handle, JniHandleOwnership transfer, Type type)
        {
            if (handle == IntPtr.Zero)
                return null;
            var javaObject = JNIEnv.GetJavaObject(handle);
            var peer = JNIEnv.FindPeer(javaObject);
            if (peer != null && type.IsInstanceOfType(peer))
            {
                if (transfer == JniHandleOwnership.TransferLocalRef)
                    JNIEnv.DeleteLocalRef(handle);
                return peer;
            }
            return Activator.CreateInstance(WrapperType(javaObject, type), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new object[] { handle, transfer }, null);
        }

        private static Type WrapperType(object javaObject, Type type)
        {
            foreach (var name in JNIEnv.ClassNamesOf(javaObject))
            {
                var bound = JNIEnv.AllTypes().FirstOrDefault(t => JNIEnv.RegisteredName(t) == name && type.IsAssignableFrom(t)
                    && !t.IsAbstract && !t.IsInterface && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                        null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null) != null);
                if (bound != null)
                    return bound;
            }
            var register = type.GetCustomAttribute<RegisterAttribute>(false);
            var invoker = type.IsInterface && register != null && !string.IsNullOrEmpty(register.Connector)
                ? type.Assembly.GetType(register.Connector.Replace('/', '+'))
                : type.Assembly.GetType(type.FullName + "Invoker");
            return invoker ?? type;
        }

        /// <summary>
        /// The Java class of this object.
        /// </summary>
        public Class Class
        {
            get { return new Class(JNIEnv.GetObjectClass(_handle), JniHandleOwnership.TransferLocalRef); }
        }

        // Conversions between managed values and Java objects, as Mono.Android has them: a string
        // becomes a java.lang.String, a bool a java.lang.Boolean, a byte[] a Java byte array.

        public static implicit operator Object(string value)
        {
            return value == null ? null : new String(value);
        }

        public static implicit operator Object(bool value)
        {
            return new BoxedValue(value);
        }

        public static implicit operator Object(byte[] value)
        {
            return value == null ? null : new BoxedValue(value);
        }

        public static explicit operator string(Object value)
        {
            return value == null ? null : value.ToString();
        }

        public static explicit operator bool(Object value)
        {
            return (bool)BoxedValue.Unbox(value, typeof(bool));
        }

        public static explicit operator byte[](Object value)
        {
            return (byte[])BoxedValue.Unbox(value, typeof(byte[]));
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
}

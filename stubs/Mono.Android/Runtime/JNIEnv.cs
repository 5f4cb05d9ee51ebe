// Stand-in for Android.Runtime.JNIEnv of Mono.Android: a small Java virtual machine in C#.
// References are numbered handles onto the objects they point at. Classes are found by their JNI
// name among the C# classes marked [JavaClass] (the phone's Java classes, see stubs/com and Jvm)
// and among managed classes marked [Register] (Java classes whose code is managed). Methods are
// found by name and JNI signature; a call on the Java object of a managed peer reaches the peer's
// [Register] member.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jvm;

namespace Android.Runtime
{
    public static unsafe class JNIEnv
    {
        private sealed class JavaClass
        {
            public string Name;
            public Type StandIn;
        }

        private sealed class MethodId
        {
            public string ClassName;
            public string Name;
            public string Signature;
        }

        private static readonly object Gate = new object();
        private static readonly Dictionary<IntPtr, object> References = new Dictionary<IntPtr, object>();
        private static readonly Dictionary<string, JavaClass> Classes = new Dictionary<string, JavaClass>();
        private static readonly Dictionary<object, IJavaObject> Peers = new Dictionary<object, IJavaObject>(ReferenceEqualityComparer.Instance);
        private static long _nextReference = 0x1000;

        // --- references ---------------------------------------------------------------------

        internal static IntPtr NewReference(object target)
        {
            if (target == null)
                return IntPtr.Zero;
            lock (Gate)
            {
                var handle = new IntPtr(_nextReference++);
                References[handle] = target;
                return handle;
            }
        }

        /// <summary>
        /// The Java object a reference points at (a [JavaClass] object, a string, an array or the
        /// Java side of a managed peer); null for a zero or deleted reference.
        /// </summary>
        public static object GetJavaObject(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (Gate)
            {
                object target;
                if (!References.TryGetValue(handle, out target))
                    throw new InvalidOperationException("JNI DETECTED ERROR: use of deleted or invalid reference " + handle);
                return target;
            }
        }

        /// <summary>
        /// Global and local references are one kind here, and every handle lives until it is
        /// deleted. JNI, by contrast, frees a thread's local references when its native frame
        /// returns, and only global ones outlive it.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr handle)
        {
            return NewReference(GetJavaObject(handle));
        }

        public static IntPtr NewLocalRef(IntPtr handle)
        {
            return NewReference(GetJavaObject(handle));
        }

        public static void DeleteGlobalRef(IntPtr handle)
        {
            DeleteRef(handle);
        }

        public static void DeleteLocalRef(IntPtr handle)
        {
            DeleteRef(handle);
        }

        private static void DeleteRef(IntPtr handle)
        {
            lock (Gate)
                References.Remove(handle);
        }

        internal static void RegisterPeer(object javaObject, IJavaObject peer)
        {
            var managedPeerObject = javaObject as ManagedPeerObject;
            if (managedPeerObject != null)
            {
                managedPeerObject.Peer = peer;
                return;
            }
            lock (Gate)
                Peers[javaObject] = peer;
        }

        internal static IJavaObject FindPeer(object javaObject)
        {
            var managedPeerObject = javaObject as ManagedPeerObject;
            if (managedPeerObject != null)
                return managedPeerObject.Peer;
            lock (Gate)
            {
                IJavaObject peer;
                return Peers.TryGetValue(javaObject, out peer) ? peer : null;
            }
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return value == null || value.Handle == IntPtr.Zero ? IntPtr.Zero : NewLocalRef(value.Handle);
        }

        public static IntPtr NewString(string text)
        {
            return NewReference(text);
        }

        public static Array GetArray(IntPtr arrayHandle, JniHandleOwnership transfer, Type elementType)
        {
            var array = GetJavaObject(arrayHandle) as Array;
            if (transfer == JniHandleOwnership.TransferLocalRef)
                DeleteLocalRef(arrayHandle);
            if (array == null)
                return null;
            var copy = Array.CreateInstance(elementType, array.Length);
            Array.Copy(array, copy, array.Length);
            return copy;
        }

        // --- classes ------------------------------------------------------------------------

        public static IntPtr FindClass(string className)
        {
            return NewReference(LookupClass(className));
        }

        /// <summary>
        /// Finds the class once and keeps a global reference to it in the caller's field.
        /// </summary>
        public static IntPtr FindClass(string className, ref IntPtr cachedHandle)
        {
            if (cachedHandle == IntPtr.Zero)
                cachedHandle = FindClass(className);
            return cachedHandle;
        }

        public static IntPtr GetObjectClass(IntPtr handle)
        {
            return FindClass(ClassNamesOf(GetJavaObject(handle)).First());
        }

        public static string GetClassNameFromInstance(IntPtr handle)
        {
            return ClassNamesOf(GetJavaObject(handle)).First().Replace('/', '.');
        }

        public static bool IsInstanceOf(IntPtr handle, IntPtr classHandle)
        {
            var javaClass = (JavaClass)GetJavaObject(classHandle);
            return ClassNamesOf(GetJavaObject(handle)).Contains(javaClass.Name);
        }

        private static JavaClass LookupClass(string className)
        {
            lock (Gate)
            {
                JavaClass javaClass;
                if (Classes.TryGetValue(className, out javaClass))
                    return javaClass;
                var standIn = AllTypes().FirstOrDefault(t => JavaName(t) == className);
                if (standIn == null && !className.StartsWith("mono/", StringComparison.Ordinal)
                    && !AllTypes().Any(t => RegisteredName(t) == className))
                    throw new InvalidOperationException("java.lang.NoClassDefFoundError: " + className);
                javaClass = new JavaClass { Name = className, StandIn = standIn };
                Classes[className] = javaClass;
                return javaClass;
            }
        }

        internal static IEnumerable<Type> AllTypes()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (var type in types)
                    yield return type;
            }
        }

        private static string JavaName(Type type)
        {
            var attribute = type.GetCustomAttribute<JavaClassAttribute>(false);
            return attribute == null ? null : attribute.Name;
        }

        internal static string RegisteredName(Type type)
        {
            var attribute = type.GetCustomAttribute<RegisterAttribute>(false);
            return attribute == null ? null : attribute.Name;
        }

        /// <summary>
        /// The object's own class first, then every class and interface it is an instance of.
        /// </summary>
        internal static List<string> ClassNamesOf(object javaObject)
        {
            var names = new List<string>();
            var managedPeerObject = javaObject as ManagedPeerObject;
            if (managedPeerObject != null)
            {
                names.Add(managedPeerObject.ClassName);
                if (managedPeerObject.Peer != null)
                    AddNames(names, managedPeerObject.Peer.GetType(), RegisteredName);
            }
            else if (javaObject is string)
                names.Add("java/lang/String");
            else if (javaObject is byte[])
                names.Add("[B");
            else if (javaObject != null)
                AddNames(names, javaObject.GetType(), JavaName);
            names.Add("java/lang/Object");
            return names;
        }

        private static void AddNames(List<string> names, Type type, Func<Type, string> nameOf)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (nameOf(t) != null && !names.Contains(nameOf(t)))
                    names.Add(nameOf(t));
            foreach (var i in type.GetInterfaces())
                if (nameOf(i) != null && !names.Contains(nameOf(i)))
                    names.Add(nameOf(i));
        }

        // --- methods ------------------------------------------------------------------------

        public static IntPtr GetMethodID(IntPtr classHandle, string name, string signature)
        {
            var javaClass = (JavaClass)GetJavaObject(classHandle);
            if (javaClass.StandIn != null && FindStandInMember(javaClass.StandIn, name, signature) == null)
                throw new InvalidOperationException(string.Format("java.lang.NoSuchMethodError: {0}.{1}{2}", javaClass.Name, name, signature));
            return NewReference(new MethodId { ClassName = javaClass.Name, Name = name, Signature = signature });
        }

        public static IntPtr StartCreateInstance(string className, string signature, JValue* args)
        {
            return StartCreateInstance(className, signature, ToArray(signature, args));
        }

        public static IntPtr StartCreateInstance(string className, string signature, params JValue[] args)
        {
            var javaClass = LookupClass(className);
            if (javaClass.StandIn == null)
                return NewReference(new ManagedPeerObject(className));
            return Construct(javaClass.StandIn, signature, args);
        }

        public static IntPtr StartCreateInstance(Type type, string signature, JValue* args)
        {
            return StartCreateInstance(type, signature, ToArray(signature, args));
        }

        /// <summary>
        /// A managed subclass of a bound class: its Java object is one of the nearest class that
        /// the phone has.
        /// </summary>
        public static IntPtr StartCreateInstance(Type type, string signature, params JValue[] args)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var name = RegisteredName(t);
                if (name != null)
                {
                    var javaClass = LookupClass(name);
                    if (javaClass.StandIn != null)
                        return Construct(javaClass.StandIn, signature, args);
                }
            }
            return NewReference(new ManagedPeerObject("mono/" + type.FullName.Replace('.', '/')));
        }

        public static IntPtr StartCreateInstance(IntPtr classHandle, IntPtr constructorId, JValue* args)
        {
            var id = (MethodId)GetJavaObject(constructorId);
            return StartCreateInstance(classHandle, constructorId, ToArray(id.Signature, args));
        }

        public static IntPtr StartCreateInstance(IntPtr classHandle, IntPtr constructorId, params JValue[] args)
        {
            var javaClass = (JavaClass)GetJavaObject(classHandle);
            var id = (MethodId)GetJavaObject(constructorId);
            return Construct(javaClass.StandIn, id.Signature, args);
        }

        /// <summary>
        /// The stand-in runs the Java constructor in StartCreateInstance, so nothing is left to do.
        /// </summary>
        public static void FinishCreateInstance(IntPtr instance, string signature, JValue* args)
        {
        }

        public static void FinishCreateInstance(IntPtr instance, string signature, params JValue[] args)
        {
        }

        public static void FinishCreateInstance(IntPtr instance, IntPtr classHandle, IntPtr constructorId, JValue* args)
        {
        }

        public static void FinishCreateInstance(IntPtr instance, IntPtr classHandle, IntPtr constructorId, params JValue[] args)
        {
        }

        private static IntPtr Construct(Type standIn, string signature, JValue[] args)
        {
            var constructor = (ConstructorInfo)FindStandInMember(standIn, "<init>", signature);
            if (constructor == null)
                throw new InvalidOperationException(string.Format("java.lang.NoSuchMethodError: {0}.<init>{1}", JavaName(standIn), signature));
            return NewReference(Invoke(() => constructor.Invoke(StandInArguments(constructor, signature, args))));
        }

        public static void CallVoidMethod(IntPtr instance, IntPtr methodId, JValue* args)
        {
            Call(instance, methodId, args);
        }

        public static void CallVoidMethod(IntPtr instance, IntPtr methodId, params JValue[] args)
        {
            Call(instance, methodId, args);
        }

        public static void CallNonvirtualVoidMethod(IntPtr instance, IntPtr classHandle, IntPtr methodId, JValue* args)
        {
            // classHandle is ignored, so the call dispatches on the object's own type as
            // CallVoidMethod does. JNI's nonvirtual call instead runs the implementation in that
            // class, even when the object's class overrides it.
            Call(instance, methodId, args);
        }

        public static void CallNonvirtualVoidMethod(IntPtr instance, IntPtr classHandle, IntPtr methodId, params JValue[] args)
        {
            Call(instance, methodId, args);
        }

        public static IntPtr CallObjectMethod(IntPtr instance, IntPtr methodId, JValue* args)
        {
            return NewReference(Call(instance, methodId, args));
        }

        public static IntPtr CallObjectMethod(IntPtr instance, IntPtr methodId, params JValue[] args)
        {
            return NewReference(Call(instance, methodId, args));
        }

        public static IntPtr CallNonvirtualObjectMethod(IntPtr instance, IntPtr classHandle, IntPtr methodId, JValue* args)
        {
            // As with the void form, classHandle is ignored and the method is looked up from the
            // object's own type upward, unlike JNI's nonvirtual call.
            return NewReference(Call(instance, methodId, args));
        }

        public static IntPtr CallNonvirtualObjectMethod(IntPtr instance, IntPtr classHandle, IntPtr methodId, params JValue[] args)
        {
            return NewReference(Call(instance, methodId, args));
        }

        public static bool CallBooleanMethod(IntPtr instance, IntPtr methodId, JValue* args)
        {
            return (bool)Call(instance, methodId, args);
        }

        public static bool CallBooleanMethod(IntPtr instance, IntPtr methodId, params JValue[] args)
        {
            return (bool)Call(instance, methodId, args);
        }

        public static int CallIntMethod(IntPtr instance, IntPtr methodId, JValue* args)
        {
            return (int)Call(instance, methodId, args);
        }

        public static int CallIntMethod(IntPtr instance, IntPtr methodId, params JValue[] args)
        {
            return (int)Call(instance, methodId, args);
        }

        private static object Call(IntPtr instance, IntPtr methodId, JValue* args)
        {
            var id = (MethodId)GetJavaObject(methodId);
            return Call(instance, methodId, ToArray(id.Signature, args));
        }

        private static object Call(IntPtr instance, IntPtr methodId, JValue[] args)
        {
            var id = (MethodId)GetJavaObject(methodId);
            var target = GetJavaObject(instance);
            if (target == null)
                throw new NullReferenceException("java.lang.NullPointerException: " + id.Name);
            return InvokeJava(target, id.Name, id.Signature, args.Select(a => (object)a.Value).ToArray(), true);
        }

        /// <summary>
        /// As many arguments as the signature has parameters.
        /// </summary>
        private static JValue[] ToArray(string signature, JValue* args)
        {
            var values = new JValue[ParameterTypes(signature).Count];
            for (var i = 0; i < values.Length; i++)
                values[i] = args[i];
            return values;
        }

        /// <summary>
        /// Calls a Java method on a Java object from the Java side: the phone's own classes use it
        /// to call objects that may be managed peers, such as listeners. Object arguments are Java
        /// objects; primitive arguments are their values.
        /// </summary>
        public static object CallJava(object target, string name, string signature, params object[] arguments)
        {
            return InvokeJava(target, name, signature, arguments, false);
        }

        private static object InvokeJava(object target, string name, string signature, object[] arguments, bool fromJni)
        {
            var managedPeerObject = target as ManagedPeerObject;
            if (managedPeerObject != null)
                return InvokePeer(managedPeerObject.Peer, name, signature, arguments, fromJni);
            var method = FindStandInMember(target.GetType(), name, signature) as MethodInfo;
            if (method == null)
                throw new InvalidOperationException(string.Format("java.lang.NoSuchMethodError: {0}{1}", name, signature));
            var types = ParameterTypes(signature);
            var converted = new object[arguments.Length];
            for (var i = 0; i < arguments.Length; i++)
                converted[i] = fromJni ? FromJValue(types[i], (long)arguments[i], method.GetParameters()[i].ParameterType) : arguments[i];
            return Invoke(() => method.Invoke(target, converted));
        }

        private static object InvokePeer(IJavaObject peer, string name, string signature, object[] arguments, bool fromJni)
        {
            var method = peer.GetType().GetInterfaces().SelectMany(i => i.GetMethods())
                .Concat(Hierarchy(peer.GetType()).SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
                .Concat(Hierarchy(peer.GetType()).SelectMany(t => t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .SelectMany(p => new[] { p.GetMethod, p.SetMethod }).Where(m => m != null))
                .FirstOrDefault(m => IsRegistered(m, name, signature));
            if (method == null)
                throw new InvalidOperationException(string.Format("java.lang.AbstractMethodError: {0}{1} on {2}", name, signature, peer.GetType()));
            var types = ParameterTypes(signature);
            var parameters = method.GetParameters();
            var converted = new object[arguments.Length];
            for (var i = 0; i < arguments.Length; i++)
            {
                var javaValue = fromJni ? FromJValue(types[i], (long)arguments[i], typeof(object)) : arguments[i];
                converted[i] = ToManaged(javaValue, parameters[i].ParameterType);
            }
            var result = Invoke(() => method.Invoke(peer, converted));
            var javaPeer = result as IJavaObject;
            return javaPeer != null ? GetJavaObject(javaPeer.Handle) : result;
        }

        private static bool IsRegistered(MethodInfo method, string name, string signature)
        {
            var attribute = method.GetCustomAttribute<RegisterAttribute>(false);
            return attribute != null && attribute.Name == name && attribute.Signature == signature;
        }

        private static IEnumerable<Type> Hierarchy(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                yield return t;
        }

        private static MemberInfo FindStandInMember(Type type, string name, string signature)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var t in Hierarchy(type))
            {
                var members = name == "<init>" ? t.GetConstructors(flags).Cast<MemberInfo>() : t.GetMethods(flags);
                var found = members.FirstOrDefault(m =>
                {
                    var attribute = m.GetCustomAttribute<JavaMethodAttribute>(false);
                    return attribute != null && attribute.Name == name && attribute.Signature == signature;
                });
                if (found != null || name == "<init>")
                    return found;
            }
            return null;
        }

        private static object[] StandInArguments(MethodBase method, string signature, JValue[] args)
        {
            var types = ParameterTypes(signature);
            var parameters = method.GetParameters();
            var converted = new object[types.Count];
            for (var i = 0; i < converted.Length; i++)
                converted[i] = FromJValue(types[i], args[i].Value, parameters[i].ParameterType);
            return converted;
        }

        private static object FromJValue(string descriptor, long value, Type target)
        {
            switch (descriptor[0])
            {
                case 'Z':
                    return value != 0;
                case 'B':
                    return (byte)value;
                case 'C':
                    return (char)value;
                case 'S':
                    return (short)value;
                case 'I':
                    return (int)value;
                case 'J':
                    return value;
                case 'F':
                    return BitConverter.Int32BitsToSingle((int)value);
                case 'D':
                    return BitConverter.Int64BitsToDouble(value);
                default:
                    return GetJavaObject(new IntPtr(value));
            }
        }

        /// <summary>
        /// A Java object handed to managed code: strings and streams as themselves, anything else
        /// as its managed peer.
        /// </summary>
        private static object ToManaged(object javaValue, Type target)
        {
            if (javaValue == null || target.IsInstanceOfType(javaValue))
                return javaValue;
            if (typeof(IJavaObject).IsAssignableFrom(target))
            {
                var handle = NewReference(javaValue);
                return Java.Lang.Object.GetObject(handle, JniHandleOwnership.TransferLocalRef, target);
            }
            return javaValue;
        }

        private static object Invoke(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatch(e.InnerException);
                throw;
            }
        }

        private static void ExceptionDispatch(Exception inner)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(inner).Throw();
        }

        /// <summary>
        /// "(Ljava/io/InputStream;I[B)V" gives "Ljava/io/InputStream;", "I", "[B".
        /// </summary>
        internal static List<string> ParameterTypes(string signature)
        {
            var types = new List<string>();
            var i = 1;
            while (signature[i] != ')')
            {
                var start = i;
                while (signature[i] == '[')
                    i++;
                if (signature[i] == 'L')
                    i = signature.IndexOf(';', i);
                i++;
                types.Add(signature.Substring(start, i - start));
            }
            return types;
        }
    }
}

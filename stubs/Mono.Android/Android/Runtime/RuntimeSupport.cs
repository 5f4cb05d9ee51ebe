// Stand-in for Android.Runtime.GeneratedEnumAttribute and Android.Runtime.ResourceIdManager of
// Mono.Android.
using System;

namespace Android.Runtime
{
    /// <summary>
    /// Marks a parameter or return value whose Java int the binding generator turned into an enum.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue, AllowMultiple = false)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>
    /// Mono.Android fills the resource ids of library assemblies in from the app's Resource class
    /// once, by calling its static UpdateIdValues(). Here the phone names that class when it loads
    /// the app (ApplicationResourceType); the first UpdateIdValues after that calls it, later ones
    /// do nothing. With no class named, there is nothing to fill in.
    /// </summary>
    public static class ResourceIdManager
    {
        private static readonly object Gate = new object();
        private static Type _applicationResourceType;
        private static Type _updated;

        /// <summary>
        /// Stand-in only: the app's Resource class (set by the phone), or null.
        /// </summary>
        public static Type ApplicationResourceType
        {
            get { return _applicationResourceType; }
            set
            {
                lock (Gate)
                    _applicationResourceType = value;
            }
        }

        public static void UpdateIdValues()
        {
            System.Reflection.MethodInfo update;
            lock (Gate)
            {
                var type = _applicationResourceType;
                if (type == null || type == _updated)
                    return;
                _updated = type;
                update = type.GetMethod("UpdateIdValues", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, Type.EmptyTypes, null);
            }
            if (update != null)
                update.Invoke(null, null);
        }
    }
}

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
    /// once; here every id is already a constant in the app's Resource class, so there is nothing
    /// to fill in.
    /// </summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

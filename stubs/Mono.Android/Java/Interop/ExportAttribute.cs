// Stand-in for Java.Interop.ExportAttribute of Mono.Android: makes a managed method callable from
// Java under a name, such as the handler a layout names in android:onClick.
using System;

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute()
        {
        }

        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}

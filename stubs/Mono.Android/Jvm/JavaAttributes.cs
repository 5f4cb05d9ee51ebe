// Part of the JNI stand-in: marks the C# classes that play the phone's Java classes, and their
// methods and constructors, by JNI name and signature.
using System;

namespace Jvm
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
    public sealed class JavaClassAttribute : Attribute
    {
        public JavaClassAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class JavaMethodAttribute : Attribute
    {
        public JavaMethodAttribute(string name, string signature)
        {
            Name = name;
            Signature = signature;
        }

        public string Name { get; private set; }

        public string Signature { get; private set; }
    }
}

// Part of the JNI stand-in: the Java side of a managed class that Java calls back (an Android
// callable wrapper such as a listener implementor). Java calls on it reach the managed peer.
namespace Jvm
{
    public sealed class ManagedPeerObject
    {
        public ManagedPeerObject(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; private set; }

        public Android.Runtime.IJavaObject Peer { get; set; }
    }
}

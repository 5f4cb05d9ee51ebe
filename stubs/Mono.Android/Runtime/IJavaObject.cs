// Stand-in for Android.Runtime.IJavaObject of Mono.Android: a managed object with a Java peer.
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}

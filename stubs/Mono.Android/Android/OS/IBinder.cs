// Stand-in for Android.OS.IBinder of Mono.Android: what a bound service returns from OnBind.
using Android.Runtime;

namespace Android.OS
{
    public interface IBinder : IJavaObject
    {
    }
}

// Stand-in for the namespace Android.Hardware.Fingerprints of Mono.Android, which the app imports but takes nothing
// from: a namespace exists only while it holds a type.
namespace Android.Hardware.Fingerprints
{
    internal static class NamespaceMarker
    {
    }
}

// Stand-in for the namespace Android.Print.Pdf of Mono.Android, which the app imports but takes nothing
// from: a namespace exists only while it holds a type.
namespace Android.Print.Pdf
{
    internal static class NamespaceMarker
    {
    }
}

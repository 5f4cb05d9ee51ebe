// Stand-in for the namespace Java.Util.Streams of Mono.Android, which the app imports but takes
// nothing from: a namespace exists only while it holds a type.
namespace Java.Util.Streams
{
    internal static class NamespaceMarker
    {
    }
}

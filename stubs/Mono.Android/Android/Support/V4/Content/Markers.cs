// Stand-in for the namespace Android.Support.V4.Content of Mono.Android (support library), which the app
// imports but takes nothing from: a namespace exists only while it holds a type.
namespace Android.Support.V4.Content
{
    internal static class NamespaceMarker
    {
    }
}

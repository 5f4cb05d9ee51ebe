// Stand-in for the namespace Android.Support.V4.View of Mono.Android (support library), which the app
// imports but takes nothing from: a namespace exists only while it holds a type.
namespace Android.Support.V4.View
{
    internal static class NamespaceMarker
    {
    }
}

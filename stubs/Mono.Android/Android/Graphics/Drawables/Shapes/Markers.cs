// Stand-in for the namespace Android.Graphics.Drawables.Shapes of Mono.Android, which the app
// imports but takes nothing from: a namespace exists only while it holds a type.
namespace Android.Graphics.Drawables.Shapes
{
    internal static class NamespaceMarker
    {
    }
}

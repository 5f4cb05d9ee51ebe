// Stand-in for the namespace Android.Views.InputMethods of Mono.Android, which the app imports but
// takes nothing from: a namespace exists only while it holds a type.
namespace Android.Views.InputMethods
{
    internal static class NamespaceMarker
    {
    }
}

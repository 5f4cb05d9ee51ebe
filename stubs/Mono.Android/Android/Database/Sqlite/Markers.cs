// Stand-in for the namespace Android.Database.Sqlite of Mono.Android, which the app imports but
// takes nothing from: a namespace exists only while it holds a type.
namespace Android.Database.Sqlite
{
    internal static class NamespaceMarker
    {
    }
}

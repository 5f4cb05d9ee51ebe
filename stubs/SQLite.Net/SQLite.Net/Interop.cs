// Stand-in for SQLite.Net-PCL, written from the app's callers: the app only imports the
// SQLite.Net.Interop namespace and uses nothing from it, so it holds one internal marker type.
namespace SQLite.Net.Interop
{
    internal static class InteropNamespace
    {
    }
}

// Stand-in for the MvvmCross plugin types the app's SqlitePluginBootstrap names. MvvmCross would
// load the plugin through its loader at start-up; the app does not run on MvvmCross, so these only
// carry the names.
namespace MvvmCross.Platform.Plugins
{
    public class MvxPluginBootstrapAction<TPlugin>
    {
    }
}

namespace MvvmCross.Plugins.Sqlite
{
    public class PluginLoader
    {
    }
}

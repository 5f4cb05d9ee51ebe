/*
 * Has MvvmCross load the Sqlite plugin through its PluginLoader during bootstrap.
 */
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Sqlite;


namespace Garrafen.Mobile.Bootstrap
{
    public class SqlitePluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}

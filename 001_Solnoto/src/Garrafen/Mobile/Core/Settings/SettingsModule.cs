/*
 * Registers the settings password processor and repository with StructureMap, each resolving to
 * its own concrete type.
 */
using StructureMap;

namespace Garrafen.Mobile.Core.Settings
{
    public class SettingsModule :Registry
    {
        public SettingsModule()
        {
            For<ChangePasswordProcessor>().Use<ChangePasswordProcessor>();
            For<AppSettingsRepository>().Use<AppSettingsRepository>();
        }
    }
}

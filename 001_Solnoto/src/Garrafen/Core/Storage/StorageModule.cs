using Mobile.Common.Storage;
using StructureMap;

namespace Garrafen.Core.Storage
{
    /// <summary>
    /// Main module that defines the common dependencies to all modules in the mobile app 
    /// </summary>
    public class StorageModule : Registry
    {
        public StorageModule()
        {
            // Singleton, so every IDatabase request gets the same Database instance for the
            // container's lifetime.
            For<IDatabase>().Singleton().Use<Database>();
            // Callers that resolve the concrete Database get that same instance.
            For<Database>().Use(context => (Database)context.GetInstance<IDatabase>());
        }
    }
}

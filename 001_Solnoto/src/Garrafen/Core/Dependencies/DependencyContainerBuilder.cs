/*
 * Builds a StructureMap container from a fixed list of core registries plus any registries added
 * through AddModule, and wraps that container so callers can resolve services by type. Build
 * merges the extra registries after the core ones and feeds each one to a PluginGraphBuilder. The
 * resulting graph becomes a new Container.
 */
using System.Collections.Generic;
using Garrafen.Core.Login;
using Garrafen.Core.Storage;
using Garrafen.Core.VehicleLoadingUnloading;
using Garrafen.Core.Workflow;
using Garrafen.Mobile.Core.GPS;
using Garrafen.Mobile.Core.Settings;
using Garrafen.Mobile.Core.Sync;
using StructureMap;
using StructureMap.Configuration.DSL;

namespace Garrafen.Core.Dependencies
{
    public class DependencyContainerBuilder
    {
        private readonly List<Registry> coreModules = new List<Registry>
        {
            new StorageModule(),
            new LoginModule(),
            new GpsModule(),
            new SyncModule(),
            new MasterDataModule(),
            new WorkflowModule(),
            new FieldAcquisitionModule(),
            new VehicleLoadingModule(),
            new SettingsModule(),
            new LoadingModule()
        };

        /// <summary>
        /// Registries queued by AddModule; they stay in this separate list until Build appends
        /// them.
        /// </summary>
        readonly List<Registry> additional = new List<Registry>(); 
        /// <summary>
        /// Returns the builder itself so that several modules can be chained before Build.
        /// </summary>
        public DependencyContainerBuilder AddModule(Registry module)
        {
            additional.Add(module);
            return this;
        }

        public DependencyContainer Build()
        {
            // The extra registries are appended after the core ones, so they are added to the
            // plugin graph last.
            coreModules.AddRange(additional);
            return new DependencyContainer(coreModules);
        }
    }

    public class DependencyContainer
    {
       private readonly Container container;
       
       internal DependencyContainer(List<Registry> modules)
        {
            var builder = new PluginGraphBuilder();
            modules.ForEach(e =>
            {
                builder.Add(e);
            });

            container = new Container(builder.Build());
        }

        public T Resolve<T>()
        {
           // Fails inside StructureMap if T has no registration in any of the modules passed to
           // the constructor.
           return container.GetInstance<T>();
        }

    }
}

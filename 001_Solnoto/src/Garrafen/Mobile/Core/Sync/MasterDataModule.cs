/*
 * Registers with StructureMap which concrete class the container builds for each sync, lookup,
 * settings and master-data repository interface on the mobile client. Whatever resolves these
 * interfaces through this registry, such as MobileMasterDataLookupService's constructor
 * parameters, gets the mapped implementations. The registrations have no order dependency among
 * themselves, but the registry must be loaded into the container before any of these interfaces
 * are resolved.
 */
using Garrafen.Mobile.Core.Settings;
using Garrafen.Mobile.Core.Sync;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Repository.Master.EquipmentRepository;
using Solnoto.Core.Repository.Master.SettingsRepositories;
using Solnoto.Core.Repository.Master.UserRepositories;
using Solnoto.Core.Services.MasterData;
using StructureMap;
using IRouteRepository = Solnoto.Core.Repository.Master.CostCentreRepositories.IRouteRepository;
using Solnoto.Core.Repository.Master.CentreRepositories;
using Garrafen.Mobile.MasterData.Repositories;
using Garrafen.Core.MasterData.Repositories;

using Solnoto.Core.Repository.Master;
using Solnoto.Core.Repository.Transactional;
using Garrafen.Mobile.Services;
using Solnoto.Core.Repository.Master.CommodityRepositories;
using Solnoto.Core.Domain.Master.CommodityEntities;

namespace Garrafen.Mobile.Core.Sync
{
    public class MasterDataModule : Registry
    {
        public MasterDataModule()
        {
            // Settings lookups on mobile go to AppSettingsRepository, which
            // MobileMasterDataLookupService uses for both Setting and AppSetting references.
            For<ISettingsRepository>().Use<AppSettingsRepository>();         
            For<IMobileMasterDataZipService>().Use<MobileMasterDataZipService>();
            // The lookup service's constructor takes several of the repository interfaces mapped
            // in this registry, which the container supplies.
            For<IMasterDataLookupService>().Use<MobileMasterDataLookupService>();
            For<IWeighbridgeInspectionWeighingWorkflowCommandFactory>().Use<WeighbridgeInspectionWeighingWorkflowCommandFactory>();


            For<ICooperativeRepository>().Use<CooperativeRepository>();
            For<IHubRepository>().Use<HubRepository>();
            For<IStoreRepository>().Use<StoreRepository>();
            For<ITransporterRepository>().Use<TransporterRepository>();
            // Registered under its own concrete type rather than an interface, so consumers must
            // ask for MobileFarmerCentreRepository directly.
            For<MobileFarmerCentreRepository>().Use<MobileFarmerCentreRepository>();
            

            For<IPurchasingClerkRouteRepository>().Use<PurchasingClerkRoutesRepository>();
            For<IPurchasingClerkRepository>().Use<MobilePurchasingClerkRepository>();
            For<ICentreRepository>().Use<CentreRepository>();
            For<IContainerTypeRepository>().Use<ContainerTypeRepository>();
            For<IFarmerRepository>().Use<MobileFarmerRepository>();
            // IRouteRepository here is the alias from the cost-centre repositories namespace, so
            // this maps that interface and not another type of the same name.
            For<IRouteRepository>().Use<RouteRepository>();
            For<ICommodityGradeRepository>().Use<CommodityGradeRepository>();
            For<ICommodityRepository>().Use<CommodityRepository>();


        }
    }
}

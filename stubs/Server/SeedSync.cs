// Stand-in for the Garrafen back end: the master-data sync services that Solnoto.Core's
// MasterDataZipService calls, answered from the seed. Every query gets the full set; kinds the seed
// does not hold come back empty.
using System;
using System.Collections.Generic;
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.MasterDataDTO.Util;
using Solnoto.Core.Server.Services.MasterDataSyncServices;
using Solnoto.Core.Services.MasterDataSyncServices;
using Solnoto.Core.Utility.MasterData;
using Transporter = Solnoto.Core.Core.Domain.Master.CostCentreEntities.Transporter;

namespace Garrafen.Server
{
    public class SeedSync : ISyncContactMasterDataService, ISyncCountryMasterDataService, ISyncProducerMasterDataService,
        ISyncRegionMasterDataService, ISyncRouteCentreMasterDataService, ISyncRouteCostCentreMasterDataService,
        ISyncRouteMasterDataService, ISyncSettingMasterDataService, ISyncUserMasterDataService,
        ISyncCommodityTypeMasterDataService, ISyncCentreMasterDataService, ISyncHubMasterDataService,
        ISyncStackMasterDataService, ISyncCommodityMasterDataService, ISyncCommodityProducerCentreMasterDataService,
        ISyncFieldClerkMasterDataService, ISyncContainerTypeMasterDataService, ISyncWeighScaleMasterDataService,
        ISyncHubPreInspectionStoreMasterDataService, ISyncHubAcceptedGradeStoreMasterDataService,
        ISyncHubRejectedGradeStoreMasterDataService, ISyncHubPurchasingStoreMasterDataService, ISyncFarmerService,
        ISyncFarmMasterDataService, ISyncCooperativeService, ISyncTransporterMasterDataService,
        ISyncCommodityGradeMasterDataService, ICommodityInspectionPropertyMasterDataSyncService, ISyncStoreMasterDataService
    {
        private readonly Seed _seed;

        public SeedSync(Seed seed)
        {
            _seed = seed;
        }

        /// <summary>
        /// The zip service of Solnoto.Core with this class behind each of its sync services.
        /// </summary>
        public static MasterDataZipService CreateZipService(Seed seed)
        {
            var s = new SeedSync(seed);
            return new MasterDataZipService(s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s, s);
        }

        private static SyncMasterDataInfo<T> Info<T>(string entityName, List<T> items) where T : class
        {
            return new SyncMasterDataInfo<T>
            {
                EntityName = entityName,
                ServerTimeStamp = DateTime.UtcNow,
                MasterDataItems = items == null ? new T[0] : items.ToArray(),
                DeletedMasterDataItems = new T[0]
            };
        }

        public SyncMasterDataInfo<Contact> NewGetContact(QueryMasterData q) => Info("Contact", _seed.Contact);
        public SyncMasterDataInfo<Country> GetSyncCountries(QueryMasterData q) => Info<Country>("Country", null);
        public SyncMasterDataInfo<Producer> NewGetProducer(QueryMasterData q) => Info<Producer>("Producer", null);
        public SyncMasterDataInfo<Region> GetSyncRegions(QueryMasterData q) => Info("Region", _seed.Region);
        public SyncMasterDataInfo<MasterDataAllocation> NewGetRouteCentre(QueryMasterData q) => Info<MasterDataAllocation>("RouteCentreAllocation", null);
        public SyncMasterDataInfo<MasterDataAllocation> NewGetRouteCostCentre(QueryMasterData q) => Info<MasterDataAllocation>("RouteCostCentreAllocation", null);
        public SyncMasterDataInfo<Route> GetSyncRoutes(QueryMasterData q) => Info("Route", _seed.Route);
        public SyncMasterDataInfo<AppSettings> NewGetAppSettings(QueryMasterData q) => Info("Setting", _seed.Setting);
        public SyncMasterDataInfo<User> NewGetUser(QueryMasterData q) => Info("User", _seed.User);
        public SyncMasterDataInfo<CommodityType> NewGetCommodityType(QueryMasterData q) => Info("CommodityType", _seed.CommodityType);
        public SyncMasterDataInfo<Centre> GetSyncCentres(QueryMasterData q) => Info("Centre", _seed.Centre);
        public SyncMasterDataInfo<Hub> NewGetHub(QueryMasterData q) => Info("Hub", _seed.Hub);
        public SyncMasterDataInfo<Stack> GetSyncStacks(QueryMasterData q) => Info("Stack", _seed.Stack);
        public SyncMasterDataInfo<Commodity> GetSyncCommodities(QueryMasterData q) => Info("Commodity", _seed.Commodity);
        public SyncMasterDataInfo<MasterDataAllocation> NewGetCommodityProducerCentre(QueryMasterData q) => Info<MasterDataAllocation>("CommodityProducerCentreAllocation", null);
        public SyncMasterDataInfo<PurchasingClerk> NewGetFieldClerk(QueryMasterData q) => Info("FieldClerk", _seed.FieldClerk);
        public SyncMasterDataInfo<ContainerType> GetSyncContainerType(QueryMasterData q) => Info("ContainerType", _seed.ContainerType);
        public SyncMasterDataInfo<WeighScale> NewGetWeighScale(QueryMasterData q) => Info("WeighScale", _seed.WeighScale);
        public SyncMasterDataInfo<HubPreInspectionStore> GetSyncHubPreInspectionStore(QueryMasterData q) => Info<HubPreInspectionStore>("PreInspectionStore", null);
        public SyncMasterDataInfo<HubAcceptedGradeStore> GetSyncHubAcceptedGradeStore(QueryMasterData q) => Info("AcceptedGradeStore", _seed.AcceptedGradeStore);
        public SyncMasterDataInfo<HubRejectedGradeStore> GetSyncHubRejectedGradeStore(QueryMasterData q) => Info("RejectedGradeStore", _seed.RejectedGradeStore);
        public SyncMasterDataInfo<HubPurchasingStore> GetSyncHubPurchasingStore(QueryMasterData q) => Info<HubPurchasingStore>("HubPurchasingStore", null);
        public SyncMasterDataInfo<Farmer> GetSyncFarmers(QueryMasterData q) => Info("Farmer", _seed.Farmer);
        public SyncMasterDataInfo<Farm> NewGetFarm(QueryMasterData q) => Info<Farm>("Farm", null);
        public SyncMasterDataInfo<Cooperative> GetSyncCooperatives(QueryMasterData q) => Info("Cooperative", _seed.Cooperative);
        public SyncMasterDataInfo<Transporter> NewGetTransporter(QueryMasterData q) => Info("Transporter", _seed.Transporter);
        public SyncMasterDataInfo<CommodityGrade> GetSyncCommodityGrades(QueryMasterData q) => Info("CommodityGrade", _seed.CommodityGrade);
        public SyncMasterDataInfo<CommodityInspectionProperty> NewGetCommodityInspectionProperty(QueryMasterData q) => Info("CommodityInspectionProperty", _seed.CommodityInspectionProperty);
        public SyncMasterDataInfo<Store> GetSyncStores(QueryMasterData q) => Info<Store>("Store", null);
    }
}

/*
 * Imports a master-data zip package into the local mobile database. The whole stream is buffered
 * into bytes once, and each record type is unzipped from those same bytes in a fixed order:
 * routes, centres, farmers, cooperatives, transporters, purchasing clerks, container types,
 * commodity grades, commodities, users, hubs and settings. Each record is saved through its own
 * repository. As the records are saved, the login settings' LastSyncTime is pushed up to the
 * newest _DateLastUpdated seen, and it is persisted once, after every type has been saved.
 */
using Garrafen.Core.Login;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Mobile.Login;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Repository.Master;
using Solnoto.Core.Repository.Master.CentreRepositories;
using Solnoto.Core.Repository.Master.CommodityRepositories;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Repository.Master.EquipmentRepository;
using Solnoto.Core.Repository.Master.SettingsRepositories;
using Solnoto.Core.Repository.Master.UserRepositories;
using Mobile.Common.Storage;
using Mobile.Common.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Garrafen.Mobile.Core.Sync
{
    /// <summary>
    /// Holds one repository per master-data type. ApplyUpdate is the only public entry point, and
    /// it drives the whole import.
    /// </summary>
    public class MasterDataUpdater
    {
        private readonly IDatabase database;
        private readonly IMobileMasterDataZipService _masterdataService;
        private readonly IRouteRepository _routeRepository;
        private readonly IFarmerRepository _farmerRepository;
        private readonly ICooperativeRepository _cooperativeRepository;
        /// <summary>
        /// A concrete mobile repository that stores both farmer-centre links and farmers. It is
        /// used in place of _farmerRepository when importing farmers.
        /// </summary>
        private readonly MobileFarmerCentreRepository _farmerCentreRepository;
        private readonly IPurchasingClerkRouteRepository _purchasingClerkRouteRepository;
        private readonly IPurchasingClerkRepository _purchasingClerkRepository;
        private readonly ICentreRepository _centreRepository;
        private readonly IUserRepository _userRepository;
        private readonly ITransporterRepository _transporterRepository;
        private readonly IContainerTypeRepository _containerTypeRepository;
        private readonly ICommodityGradeRepository _commodityGradeRepository;
        private readonly ICommodityRepository _commodityRepository;
        private readonly IHubRepository _hubRepository;
        private readonly ISettingsRepository _appSettingsRepository;
        /// <summary>
        /// Supplies the LastSyncTime watermark at the start of the import and stores the advanced
        /// value at the end.
        /// </summary>
        private readonly LoginSettingsRepository _loginSettingsRepository;


		public MasterDataUpdater(IDatabase database, IMobileMasterDataZipService masterdataService, IRouteRepository routeRepository,
		                         IFarmerRepository farmerRepository, IPurchasingClerkRepository purchasingClerkRepository,
             ICentreRepository centreRepository, IUserRepository userRepository, ITransporterRepository transporterRepository,
             IContainerTypeRepository containerTypeRepository, ICommodityGradeRepository commodityGradeRepository, ICommodityRepository commodityRepository,
             ICooperativeRepository cooperativeRepository, IHubRepository hubRepository, MobileFarmerCentreRepository farmerCentreRepository, IPurchasingClerkRouteRepository purchasingClerkRouteRepository, ISettingsRepository appSettingsRepository, LoginSettingsRepository loginSettingsRepository)
		{
			this.database = database;
			this._masterdataService = masterdataService;
			this._routeRepository = routeRepository;
			this._farmerRepository = farmerRepository;
			this._purchasingClerkRepository = purchasingClerkRepository;
            this._centreRepository = centreRepository;
            this._userRepository = userRepository;
            this._transporterRepository = transporterRepository;
            this._containerTypeRepository = containerTypeRepository;
            this._commodityGradeRepository = commodityGradeRepository;
            this._commodityRepository = commodityRepository;
            this._cooperativeRepository = cooperativeRepository;
            _hubRepository = hubRepository;
            _farmerCentreRepository = farmerCentreRepository;
            _purchasingClerkRouteRepository = purchasingClerkRouteRepository;
            _appSettingsRepository = appSettingsRepository;
            _loginSettingsRepository = loginSettingsRepository;
        }

        /// <summary>
        /// The isUpdate argument is not read. The result is whatever Transact returns for the
        /// import action.
        /// </summary>
        public Result<object> ApplyUpdate(bool isUpdate, Stream fileStream)
        {
            // The whole import runs as a single action handed to Transactor.Transact over the same
            // database the repositories use.
            return new Transactor(database).Transact(() =>
                {
                    ProcessZipStream(fileStream);
                });
        }

        private void ProcessZipStream(Stream fileStream)
        {
            // Buffering first lets every UnZip call below read the same package. A non-seekable
            // stream could not be read twelve times.
            var bytes = StreamToBytes(fileStream);
            // Loaded before any saves. The same instance is updated in memory throughout and saved
            // only at the end.
            var loginSettings = _loginSettingsRepository.GetSettings();

            var routes = _masterdataService.UnZipRoute(bytes).MasterDataItems;
            routes.ForEach(a =>
            {
                _routeRepository.Save(a);
                // Keeps the later of the two times. For example, with LastSyncTime at 10:00, a
                // route dated 11:30 raises it to 11:30, and a later centre dated 09:00 leaves it
                // at 11:30. The same max step repeats for most types below.
                loginSettings.LastSyncTime = loginSettings.LastSyncTime < a._DateLastUpdated
                    ? a._DateLastUpdated
                    : loginSettings.LastSyncTime;
            });
            var centres = _masterdataService.UnZipCentre(bytes).MasterDataItems;
            centres.ForEach(a =>
            {
                _centreRepository.Save(a);
                loginSettings.LastSyncTime = loginSettings.LastSyncTime < a._DateLastUpdated
                    ? a._DateLastUpdated
                    : loginSettings.LastSyncTime;
            });

            // Farmers are not saved one by one like the other types. Their centre links and the
            // farmers themselves each go in as one batch.
            var farmers = _masterdataService.UnZipFarmer(bytes).MasterDataItems;

            // Gathers the BuyingCentres of every farmer into one list, each cast to
            // MobileFarmerCentre, so all links are saved in a single call before the farmers.
            var listOfFarmentCentres = new List<MobileFarmerCentre>();
            farmers.ForEach(f => listOfFarmentCentres.AddRange(f.BuyingCentres.Select(c => (MobileFarmerCentre)c)));
            _farmerCentreRepository.Save(listOfFarmentCentres);

            // Each farmer is cast to MobileFarmer. A farmer that cannot be cast throws here,
            // inside the transacted action.
            var newFarmers = farmers.ToList().Select(f => (MobileFarmer)f).ToList();
            _farmerCentreRepository.SaveFarmers(newFarmers);

            // Only the last farmer in the list is compared with LastSyncTime, not every farmer.
            // LastOrDefault returns null when the list is empty, and the guard then skips the
            // update.
            var lastFarmer = farmers.LastOrDefault();
            if (lastFarmer != null)
            {
                loginSettings.LastSyncTime = loginSettings.LastSyncTime < lastFarmer._DateLastUpdated
                    ? lastFarmer._DateLastUpdated
                    : loginSettings.LastSyncTime;
            }


            var cooperatives = _masterdataService.UnZipCooperative(bytes).MasterDataItems;
            cooperatives.ForEach(a =>
            {
                _cooperativeRepository.Save(a);
                loginSettings.LastSyncTime = loginSettings.LastSyncTime < a._DateLastUpdated
                    ? a._DateLastUpdated
                    : loginSettings.LastSyncTime;
            });
            var transporters = _masterdataService.UnZipTransporter(bytes).MasterDataItems;
            transporters.ForEach(a =>
            {
                _transporterRepository.Save(a);
                loginSettings.LastSyncTime = loginSettings.LastSyncTime < a._DateLastUpdated
                    ? a._DateLastUpdated
                    : loginSettings.LastSyncTime;
            });
            // Purchasing clerks carry their route assignments inside the record, so the routes are
            // written separately before the clerk.
            var purchasingClerks = _masterdataService.UnZipPurchasingClerk(bytes).MasterDataItems;
            purchasingClerks.ForEach(a =>
            {
                // Delete is called with the clerk's Id before that clerk's incoming
                // PurchasingClerkRoutes are saved, so the saved routes come from this package.
                _purchasingClerkRouteRepository.Delete(a.Id);
                a.PurchasingClerkRoutes.ForEach(route => _purchasingClerkRouteRepository.Save(route));
                loginSettings.LastSyncTime = loginSettings.LastSyncTime < a._DateLastUpdated
                    ? a._DateLastUpdated
                    : loginSettings.LastSyncTime;
                // The clerk is saved after its routes, and after the sync time has been compared
                // with the clerk's date.
                _purchasingClerkRepository.Save(a);
            });
            var containerTypes = _masterdataService.UnZipContainerType(bytes).MasterDataItems;
            containerTypes.ForEach(a =>
            {
                _containerTypeRepository.Save(a);
                loginSettings.LastSyncTime = loginSettings.LastSyncTime < a._DateLastUpdated
                    ? a._DateLastUpdated
                    : loginSettings.LastSyncTime;
            });
            var commodityGrades = _masterdataService.UnZipCommodityGrade(bytes).MasterDataItems;
            commodityGrades.ForEach(a =>
            {
                _commodityGradeRepository.Save(a);
                loginSettings.LastSyncTime = loginSettings.LastSyncTime < a._DateLastUpdated
                    ? a._DateLastUpdated
                    : loginSettings.LastSyncTime;
            });
            var commodities = _masterdataService.UnZipCommodity(bytes).MasterDataItems;
            commodities.ForEach(a =>
            {
                _commodityRepository.Save(a);
                loginSettings.LastSyncTime = loginSettings.LastSyncTime < a._DateLastUpdated
                    ? a._DateLastUpdated
                    : loginSettings.LastSyncTime;
            });
            var users = _masterdataService.UnZipUser(bytes).MasterDataItems;
            users.ForEach(a =>
            {
                _userRepository.Save(a);
                loginSettings.LastSyncTime = loginSettings.LastSyncTime < a._DateLastUpdated
                    ? a._DateLastUpdated
                    : loginSettings.LastSyncTime;
            });


            // Hubs are saved without comparing their dates, so they never move LastSyncTime.
            var hub = _masterdataService.UnZipHub(bytes).MasterDataItems;
            hub.ForEach(a => _hubRepository.Save(a));


            // Settings are the last type imported. The LastSyncTime printed next therefore
            // reflects every type that takes part in the comparison.
            var appSettings = _masterdataService.UnZipSettings(bytes).MasterDataItems;
            appSettings.ForEach(a =>
            {
                _appSettingsRepository.Save(a);
                loginSettings.LastSyncTime = loginSettings.LastSyncTime < a._DateLastUpdated
                    ? a._DateLastUpdated
                    : loginSettings.LastSyncTime;
            });
            Console.WriteLine("TIMESTAMPSAVED.... " + loginSettings.LastSyncTime);

            loginSettings.LastSyncTime.AddHours(3);

            // A single save of the login settings, after all master data has been written.
            _loginSettingsRepository.Save(loginSettings);
            // Reads the settings back from the repository, so the printed time is the stored value
            // rather than the in-memory one.
            Console.WriteLine("TIMESTAMPSAVED and set as last.... " + _loginSettingsRepository.GetSettings().LastSyncTime);
        }

         /// <summary>
         /// Copies the stream from its current position to the end into a new array. The caller's
         /// stream is not disposed here.
         /// </summary>
         private byte[] StreamToBytes(Stream stream)
        {
            using (var memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }

    }
}

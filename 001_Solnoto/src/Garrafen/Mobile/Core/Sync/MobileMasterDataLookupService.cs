/*
 * Resolves a master-data reference, a supplier on an acquisition, or a transporter reference into
 * the full entity held in the local repositories. Each repository is injected through the
 * constructor and kept in a read-only field. GetEntity and GetSupplier pick the repository by
 * switching on the reference's type enum, look up by Id without attaching, and cast the result to
 * the requested generic entity type. A type the switch does not list throws an exception, and a
 * missing record or a failed cast yields null.
 */
using System;
using Solnoto.Core;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Repository.Master.CentreRepositories;
using Solnoto.Core.Repository.Master.CommodityRepositories;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Repository.Master.EquipmentRepository;
using Solnoto.Core.Repository.Master.SettingsRepositories;
using Solnoto.Core.Repository.Master.UserRepositories;
using Solnoto.Core.Services.MasterData;
using CostCentre = Solnoto.Core.Domain.Master.CostCentreEntities.CostCentre;
using Hub = Solnoto.Core.Domain.Master.CostCentreEntities.Hub;
using Route = Solnoto.Core.Domain.Master.CostCentreEntities.Route;
using Transporter = Solnoto.Core.Core.Domain.Master.CostCentreEntities.Transporter;
using TransporterRef = Solnoto.Core.Core.Domain.Master.CostCentreEntities.TransporterRef;
using Solnoto.Core.Repository.Master;

namespace Garrafen.Mobile.Core.Sync
{
    /// <summary>
    /// Implements IMasterDataLookupService and is the mapping MasterDataModule registers for that
    /// interface.
    /// </summary>
    public class MobileMasterDataLookupService : IMasterDataLookupService
    {
        private readonly IContainerTypeRepository _containerTypeRepository;
        private readonly ISettingsRepository _settingsRepository;        
        private readonly IRouteRepository _routeRepository;
        private readonly IUserRepository _userRepository;
        private readonly ICentreRepository _centreRepository;
        private readonly IFarmerRepository _farmerRepository;
        private readonly ICooperativeRepository _cooperativeRepository;
        private readonly IPurchasingClerkRepository _purchasingClerkRepository;
        private readonly ITransporterRepository _transporterRepository;
        private readonly IHubRepository _hubRepository;

        /// <summary>
        /// All ten repositories come from the container; the constructor only stores them and runs
        /// no lookups.
        /// </summary>
        public MobileMasterDataLookupService(ICentreRepository centreRepository,
            IContainerTypeRepository containerTypeRepository,           
            ISettingsRepository settingsRepository,          
            IRouteRepository routeRepository,
            IUserRepository userRepository,
            IFarmerRepository farmerRepository,
            ICooperativeRepository cooperativeRepository,
            IPurchasingClerkRepository purchasingClerkRepository,
            ITransporterRepository transporterRepository,
            IHubRepository hubRepository)
        {
           
            _containerTypeRepository = containerTypeRepository;           
            _settingsRepository = settingsRepository;          
            _routeRepository = routeRepository;
            _userRepository = userRepository;
            _centreRepository = centreRepository;
            _farmerRepository = farmerRepository;
            _cooperativeRepository = cooperativeRepository;
            _purchasingClerkRepository = purchasingClerkRepository;
            _transporterRepository = transporterRepository;
            _hubRepository = hubRepository;
        }
     
        /// <summary>
        /// Returns the entity for masterDataRef, or null when the repository finds nothing or the
        /// found object is not a MasterEntity&lt;T&gt;; a null masterDataRef throws when its
        /// MasterDataType is read.
        /// </summary>
        public MasterEntity<T> GetEntity<T>(T masterDataRef)
            where T : MasterDataRef
        {
            
            MasterEntity<T> e = null;
            // Only the ten listed MasterDataCollective values are served here; for example a User
            // or Commodity reference reaches the default branch and throws.
            switch (masterDataRef.MasterDataType)
            {
                              
                case MasterDataCollective.ContainerType:
                    // doAttach: false is passed on every lookup in this class, and the 'as' cast
                    // turns a type mismatch into null instead of an exception.
                    e = _containerTypeRepository.GetById(masterDataRef.Id, doAttach: false) as MasterEntity<T>;
                    break;
               
                // Setting and AppSetting both read from the same settings repository, so either
                // kind of reference finds the same record for a given Id.
                case MasterDataCollective.Setting:
                    e = _settingsRepository.GetById(masterDataRef.Id, doAttach: false) as MasterEntity<T>;
                    break;

               
                case MasterDataCollective.Route:
                    e = _routeRepository.GetById(masterDataRef.Id, doAttach: false) as MasterEntity<T>;
                    break;
                
                case MasterDataCollective.Centre:
                    e = _centreRepository.GetById(masterDataRef.Id, doAttach: false) as MasterEntity<T>;
                    break;

                case MasterDataCollective.Farmer:
                    e = _farmerRepository.GetById(masterDataRef.Id, doAttach: false) as MasterEntity<T>;
                    break;

                case MasterDataCollective.Cooperative:
                    e = _cooperativeRepository.GetById(masterDataRef.Id, doAttach: false) as MasterEntity<T>;
                    break;

                case MasterDataCollective.AppSetting:
                    e = _settingsRepository.GetById(masterDataRef.Id, doAttach: false) as MasterEntity<T>;
                    break;
                    

                case MasterDataCollective.FieldClerk:
                    // FieldClerk references are served from the purchasing clerk repository.
                    e = _purchasingClerkRepository.GetById(masterDataRef.Id, doAttach: false) as MasterEntity<T>;
                    break;

                case MasterDataCollective.Transporter:
                    e = _transporterRepository.GetById(masterDataRef.Id, doAttach: false) as MasterEntity<T>;
                    break;

                case MasterDataCollective.Hub:
                    e = _hubRepository.GetById(masterDataRef.Id, doAttach: false) as MasterEntity<T>;
                    break;

                // Throws before any repository is called, so an unknown type never reaches the
                // null check below.
                default:
                    throw new Exception("Invalid master data type.");
            }

            // Skipped for null results, so only found entities are passed on with their own Id.
            if (e != null)
            {
                SetEntityCache(e.Id, e);
            }

            return e;
        }

        /// <summary>
        /// Picks the repository from the acquisition's SupplierType and looks up SupplierId; Farmer
        /// and Cooperative are the only supported supplier types, and any other throws.
        /// </summary>
        public MasterEntity<T> GetSupplier<T>(AcquisitionDetails acquisitionDetails)
            where T : MasterDataRef
        {
            MasterEntity<T> e = null;
            switch (acquisitionDetails.SupplierType)
            {               
                case SupplierType.Farmer:
                    // Returns null if no farmer exists with that Id or if the farmer cannot be
                    // cast to MasterEntity<T>.
                    e = _farmerRepository.GetById(acquisitionDetails.SupplierId, doAttach: false) as MasterEntity<T>;
                    break;

                case SupplierType.Cooperative:
                    e = _cooperativeRepository.GetById(acquisitionDetails.SupplierId, doAttach: false) as MasterEntity<T>;
                    break;           

                default:
                    throw new Exception("Invalid supplier type");
            }

            if (e != null)
            {
                SetEntityCache(e.Id, e);
            }

            return e;
        }

        /// <summary>
        /// Unlike GetEntity, this always goes to the transporter repository without checking the
        /// reference's type and does not pass the result to SetEntityCache.
        /// </summary>
        public  Transporter GetTransporter(TransporterRef masterDataRef)
        {
            Transporter e = null;
            // The 'as' cast yields null both when the Id is not found and when the repository
            // returns something that is not a Transporter.
            e = _transporterRepository.GetById(masterDataRef.Id, doAttach: false) as Transporter;

            return e;
        }

        #region local cache NOT IN USE FROM SL

        public void VoidMasterDataCache()
        {

        }

        private void SetEntityCache(Guid id, object value)
        {
        } 
        #endregion
    }
}

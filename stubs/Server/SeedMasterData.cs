// Stand-in for the Garrafen back end's master data as Solnoto.Core's command factories, hub
// workflows and inventory workflow read it: lookups by reference, cost centres and their children,
// hubs and settings, all over the seed. Only the members that Solnoto.Core calls do work; the
// others throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Repository.Master.SettingsRepositories;
using Solnoto.Core.Services.MasterData;
using Solnoto.Core.Utility;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;
using Transporter = Solnoto.Core.Core.Domain.Master.CostCentreEntities.Transporter;
using TransporterRef = Solnoto.Core.Core.Domain.Master.CostCentreEntities.TransporterRef;

namespace Garrafen.Server
{
    public class SeedMasterData : IMasterDataLookupService, ICostCentreService, IHubRepository, ISettingsRepository
    {
        private readonly Seed _seed;

        public SeedMasterData(Seed seed)
        {
            _seed = seed;
        }

        /// <summary>
        /// Every item of every list in the seed, read afresh so that added farmers are found.
        /// </summary>
        private IEnumerable<object> Entities()
        {
            return typeof(Seed).GetProperties().SelectMany(p => ((System.Collections.IEnumerable)p.GetValue(_seed)).Cast<object>());
        }

        public MasterEntity<T> GetEntity<T>(T masterDataRef) where T : MasterDataRef
        {
            return Entities().OfType<MasterEntity<T>>().FirstOrDefault(e => e.Id == masterDataRef.Id);
        }

        /// <summary>
        /// Nothing is cached: every lookup reads the seed.
        /// </summary>
        public void VoidMasterDataCache()
        {
        }

        public MasterEntity<T> GetSupplier<T>(AcquisitionDetails acquisitionDetails) where T : MasterDataRef
        {
            return Entities().OfType<MasterEntity<T>>().FirstOrDefault(e => e.Id == acquisitionDetails.SupplierId);
        }

        public Transporter GetTransporter(TransporterRef masterDataRef)
        {
            return _seed.Transporter.FirstOrDefault(t => t.Id == masterDataRef.Id);
        }

        public CostCentre LookupCostCentre(Guid id)
        {
            return Entities().OfType<CostCentre>().FirstOrDefault(c => c.Id == id);
        }

        public CostCentreRef[] GetByParentReference(CostCentreRef parentCostCentre)
        {
            return Entities().OfType<CostCentre>().Where(c => c.ParentCostCentre != null && c.ParentCostCentre.Id == parentCostCentre.Id)
                .Select(c => c.GetMasterDataRef()).ToArray();
        }

        CostCentre Solnoto.Core.Repository.IRepositoryMaster<CostCentre>.GetById(Guid id, bool doAttach)
        {
            return _seed.Hub.FirstOrDefault(h => h.Id == id);
        }

        public AppSettings GetByKey(SettingsKeys key)
        {
            return _seed.Setting.FirstOrDefault(s => s.Key == key);
        }

        // Not called by Solnoto.Core.
        CostCentreCommonInfo ICostCentreService.LookupAllCostCentres(Guid id) => throw new NotSupportedException();
        List<CostCentre> ICostCentreService.GetAll() => throw new NotSupportedException();
        CostCentreLoginResponse ICostCentreService.CostCentreLogin(string username, string password, string userType) => throw new NotSupportedException();
        QueryResult<Hub> IHubRepository.Query(QueryStandard query) => throw new NotSupportedException();
        List<CostCentreRef> IHubRepository.GetStoresInHub(CostCentreRef hub) => throw new NotSupportedException();
        List<CostCentreRef> IHubRepository.GetStacksInHub(CostCentreRef hub) => throw new NotSupportedException();
        List<CostCentre> ICostCentreRepository.GetByRegionId(Guid regionId, bool includeDeactivated) => throw new NotSupportedException();
        CostCentre ICostCentreRepository.GetByCode(string code, CostCentreType costcentretype, bool showInActive) => throw new NotSupportedException();
        void ICostCentreRepository.SaveMapping(CostCentreMapping map) => throw new NotSupportedException();
        QueryResult<CostCentre> ICostCentreRepository.Query(QueryBase q) => throw new NotSupportedException();
        Guid Solnoto.Core.Repository.IRepositoryMaster<CostCentre>.Save(CostCentre entity, bool? isSync) => throw new NotSupportedException();
        IEnumerable<CostCentre> Solnoto.Core.Repository.IRepositoryMaster<CostCentre>.GetAll(bool includeDeactivated) => throw new NotSupportedException();
        ValidationResultInfo IValidation<CostCentre>.Validate(CostCentre itemToValidate) => throw new NotSupportedException();
        Guid Solnoto.Core.Repository.IRepositoryMaster<AppSettings>.Save(AppSettings entity, bool? isSync) => throw new NotSupportedException();
        AppSettings Solnoto.Core.Repository.IRepositoryMaster<AppSettings>.GetById(Guid id, bool doAttach) => throw new NotSupportedException();
        IEnumerable<AppSettings> Solnoto.Core.Repository.IRepositoryMaster<AppSettings>.GetAll(bool includeDeactivated) => throw new NotSupportedException();
        ValidationResultInfo IValidation<AppSettings>.Validate(AppSettings itemToValidate) => throw new NotSupportedException();
    }
}

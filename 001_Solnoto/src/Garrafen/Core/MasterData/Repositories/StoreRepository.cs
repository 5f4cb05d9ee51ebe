/*
 * Adapts the handheld store's MobileStore rows to the IStoreRepository contract, which speaks in
 * CostCentre. Write calls cast the incoming CostCentre to Store, convert it to MobileStore and
 * hand it to the generic base repository. Read calls take rows from the base or from a raw query
 * and convert each one back to Store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.Util;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Utility;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;
namespace Garrafen.Core.MasterData.Repositories
{
    public class StoreRepository: MobileBaseRepository<MobileStore>,IStoreRepository
    {
        /// <summary>
        /// Kept alongside the base class for the raw SQL query in GetAll.
        /// </summary>
        private readonly Database _database;

        public StoreRepository(Database database):base(database)
        {
            _database = database;
        }

        public ValidationResultInfo Validate(CostCentre itemToValidate)
        {
            throw new NotImplementedException();
        }

        public Guid Save(CostCentre entity, bool? isSync = null)
        {
            // The cast to Store throws InvalidCastException if the CostCentre is some other kind.
            // isSync is not used.
            var mobileStore = (MobileStore)(Store)entity;
            return base.Save(mobileStore);
        }

        public void SetInactive(CostCentre entity)
        {
            var mobileStore = (MobileStore)(Store)entity;
            base.SetInactive(mobileStore);
        }

        public void SetActive(CostCentre entity)
        {
            var mobileStore = (MobileStore)(Store)entity;
            base.SetActive(mobileStore);
        }

        public void SetAsDeleted(CostCentre entity)
        {
            var mobileStore = (MobileStore)(Store)entity;
            base.SetAsDeleted(mobileStore);
        }

        /// <summary>
        /// Hides the base GetById. includeDeactivated is not passed on, so the result depends only
        /// on what the base lookup returns.
        /// </summary>
        public new CostCentre GetById(Guid Id, bool includeDeactivated = false)
        {
            return (Store)base.GetById(Id);
        }

        public IEnumerable<CostCentre> GetAll(bool includeDeactivated = false)
        {
            // Reads every row of the table named Store with no status filter, and
            // includeDeactivated is not used. The conversion to Store runs lazily, as the result
            // is enumerated.
            return _database.Query<MobileStore>("Select * From Store").Select(store => (Store)store);
        }

        public new IEnumerable<CostCentre> GetItemUpdated(DateTime dateTime)
        {
            // Returns what the base finds updated since dateTime, each item converted to Store
            // when enumerated.
            return base.GetItemUpdated(dateTime).Select(store => (Store)store);
        }

        public IPaginatedList<CostCentre> GetAll(int currentPage, int itemPerPage, string searchText, bool includeDeactivated = false)
        {
            throw new NotImplementedException();
        }

        public List<CostCentre> GetByRegionId(Guid regionId, bool includeDeactivated = false)
        {
            throw new NotImplementedException();
        }

        public CostCentre GetByCode(string code, CostCentreType costcentretype, bool showInActive = false)
        {
            throw new NotImplementedException();
        }

        public void SaveMapping(CostCentreMapping map)
        {
            throw new NotImplementedException();
        }

        public QueryResult<CostCentre> Query(QueryBase q)
        {
            throw new NotImplementedException();
        }

        public QueryResult<Store> Query(QueryStandard query)
        {
            throw new NotImplementedException();
        }
    }
}

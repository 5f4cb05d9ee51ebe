/*
 * Exposes purchasing clerks held in local MobilePurchasingClerk storage through the cost-centre
 * repository contract. Incoming CostCentre values are cast to PurchasingClerk and then to
 * MobilePurchasingClerk before the MobileBaseRepository methods save them or change their state.
 * Stored rows are converted back to PurchasingClerk on the way out. GetAll reads the
 * MobilePurchasingClerk table directly through _database instead of going through the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.Util;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

namespace Garrafen.Core.MasterData.Repositories
{
    public class MobilePurchasingClerkRepository : MobileBaseRepository<MobilePurchasingClerk>, IPurchasingClerkRepository
    {
        /// <summary>
        /// Same Database that is passed to the base constructor, kept for the direct table query in
        /// GetAll.
        /// </summary>
        private readonly Database _database;

        public MobilePurchasingClerkRepository(Database database)
            : base(database)
        {
            _database = database;
        }

        public Guid Save(CostCentre entity, bool? isSync = null)
        {
            // Throws InvalidCastException unless entity is a PurchasingClerk at runtime. The base
            // persists the result of the outer cast, and the Guid it returns is handed back to the
            // caller. The state-change methods below use the same conversion.
            var item = (MobilePurchasingClerk)(PurchasingClerk)entity;
            var id = base.Save(item, null);
            return id;
        }

        public void SetInactive(CostCentre entity)
        {
            var item = (MobilePurchasingClerk)(PurchasingClerk)entity;
            base.SetInactive(item);
        }

        public void SetActive(CostCentre entity)
        {
            var item = (MobilePurchasingClerk)(PurchasingClerk)entity;
            base.SetActive(item);
        }

        public void SetAsDeleted(CostCentre entity)
        {
            var item = (MobilePurchasingClerk)(PurchasingClerk)entity;
            base.SetAsDeleted(item);

        }

        public CostCentre GetById(Guid Id, bool includeDeactivated = false)
        {
            // Converts the stored MobilePurchasingClerk back to its domain type so it can be
            // returned as a CostCentre.
            return (PurchasingClerk)base.GetById(Id, false);
        }

        public IEnumerable<CostCentre> GetAll(bool includeDeactivated = false)
        {
            // ToList materialises the query result before Select, so the rows are read once, here.
            // Only the conversion to PurchasingClerk is deferred until the caller enumerates.
            return _database.Query<MobilePurchasingClerk>("SELECT * FROM MobilePurchasingClerk").ToList().Select(
                purchasingClerk => (PurchasingClerk)purchasingClerk);
        }

        public IEnumerable<CostCentre> GetItemUpdated(DateTime dateTime)
        {
            throw new NotImplementedException();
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

        public List<PurchasingClerk> GetByRoute(RouteRef route)
        {
            throw new NotImplementedException();
        }

        public PurchasingClerk GetByUserId(Guid id, bool includeDeactivated = false)
        {
            throw new NotImplementedException();
        }

        public ValidationResultInfo Validate(CostCentre itemToValidate)
        {
            throw new NotImplementedException();
        }
    }
}

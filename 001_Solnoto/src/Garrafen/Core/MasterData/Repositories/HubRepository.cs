/*
 * Exposes hubs kept in local MobileHub storage through the cost-centre repository contract. Each
 * write converts the incoming CostCentre first to Hub and then to MobileHub before passing it to
 * the MobileBaseRepository methods. Each read converts MobileHub results back to Hub, so callers
 * only ever see CostCentre. GetAll skips the base class and queries the MobileHub table directly
 * through the Database kept in _database.
 */
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.Util;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garrafen.Core.MasterData.Repositories
{
   
       public class HubRepository : MobileBaseRepository<MobileHub>, IHubRepository
        {
            /// <summary>
            /// Same Database instance that is given to the base constructor, held here for raw SQL
            /// queries such as GetAll.
            /// </summary>
            private readonly Database _database;
            public HubRepository(Database database)
                : base(database)
            {
                _database = database;
            }

            public ValidationResultInfo Validate(CostCentre itemToValidate)
            {
                throw new NotImplementedException();
            }

            public Guid Save(CostCentre entity, bool? isSync = null)
            {
                // The inner cast throws InvalidCastException unless the entity is a Hub at
                // runtime; the outer cast turns that Hub into the MobileHub type the base stores.
                // SetInactive, SetActive and SetAsDeleted use the same two-step conversion.
                var item = (MobileHub)(Hub)entity;
                return base.Save(item, null);

            }

            public void SetInactive(CostCentre entity)
            {
                var item = (MobileHub)(Hub)entity;
                base.SetInactive(item);

            }

            public void SetActive(CostCentre entity)
            {
                var item = (MobileHub)(Hub)entity;
                base.SetActive(item);

            }

            public void SetAsDeleted(CostCentre entity)
            {
                var item = (MobileHub)(Hub)entity;
                base.SetAsDeleted(item);

            }

            public CostCentre GetById(Guid Id, bool includeDeactivated = false)
            {
                // The base returns a MobileHub, which is converted to Hub so it can be returned as
                // a CostCentre.
                return (Hub)base.GetById(Id, false);

            }

            public IEnumerable<CostCentre> GetAll(bool includeDeactivated = false)
            {
                // Reads every MobileHub row. The conversion to Hub is applied lazily through
                // Select, so it runs again each time the result is enumerated.
                return _database.Query<MobileHub>("SELECT * FROM MobileHub").Select(hub => (Hub)hub);
            }

            /// <summary>
            /// Declared with new to hide the base member of the same name, so updated items come
            /// back as CostCentre instead of MobileHub. The dateTime goes straight to the base and
            /// each result is converted to Hub.
            /// </summary>
            public new IEnumerable<CostCentre> GetItemUpdated(DateTime dateTime)
            {
                return base.GetItemUpdated(dateTime).Select(hub => (Hub)hub);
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

            public QueryResult<Hub> Query(QueryStandard query)
            {
                throw new NotImplementedException();
            }

            public List<CostCentreRef> GetStoresInHub(CostCentreRef hub)
            {
                throw new NotImplementedException();
            }

            public List<CostCentreRef> GetStacksInHub(CostCentreRef hub)
            {
                throw new NotImplementedException();
            }



        }
    
}

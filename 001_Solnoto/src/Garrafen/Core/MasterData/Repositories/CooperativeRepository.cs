/*
 * Keeps cooperatives in the local SQLite store on behalf of code written against
 * ICooperativeRepository and the domain Cooperative. Writes cast the domain object to
 * MobileCooperative and pass it to MobileBaseRepository. Reads cast stored rows back, and GetAll
 * queries the table itself through the shared Database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Master.Util;
using Solnoto.Core.Repository.Master;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

using CentreEntity = Solnoto.Core.Domain.Master.CentreEntity;
namespace Garrafen.Core.MasterData.Repositories
{
    public class CooperativeRepository : MobileBaseRepository<MobileCooperative>, ICooperativeRepository
    {
        /// <summary>
        /// The Database also given to the base class, held for the direct query in GetAll.
        /// </summary>
        private readonly Database _database;

        public CooperativeRepository(Database database) : base(database)
        {
            _database = database;
        }

        public ValidationResultInfo Validate(Cooperative itemToValidate)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The id returned is the one the base Save produces for the converted row.
        /// </summary>
        public Guid Save(Cooperative entity, bool? isSync = null)
        {
            var cooperative = (MobileCooperative)entity;
            return base.Save(cooperative);
        }

        public void SetInactive(Cooperative entity)
        {
            var cooperative = (MobileCooperative)entity;
            base.SetInactive(cooperative);
        }

        public void SetActive(Cooperative entity)
        {
            var cooperative = (MobileCooperative)entity;
            base.SetActive(cooperative);
        }

        public void SetAsDeleted(Cooperative entity)
        {
            var cooperative = (MobileCooperative)entity;
            base.SetAsDeleted(cooperative);
        }

        public Cooperative GetById(Guid Id, bool includeDeactivated = false)
        {
            // The base result is cast back to Cooperative before it is returned.
            return (Cooperative)base.GetById(Id);
        }

        public IEnumerable<Cooperative> GetAll(bool includeDeactivated = false)
        {
            // Fetches the whole MobileCooperative table. The Select and Where that follow are
            // lazy, so each enumeration repeats the conversion and the status check.
            var finalQuery = _database
                .Query<MobileCooperative>("SELECT * FROM MobileCooperative")
                .Select(cooperative => (Cooperative)cooperative);
            // The status test runs on converted objects in memory, so inactive cooperatives are
            // loaded and then dropped.
            return finalQuery.Where(cooperative => cooperative._Status == EntityStatus.Active);
        }

        public IEnumerable<Cooperative> GetItemUpdated(DateTime dateTime)
        {
            // Rows come from the base updated-since query and are converted one by one as they are
            // enumerated.
            return base.GetItemUpdated(dateTime)
                .Select(cooperative => (Cooperative)cooperative);
        }

        public IPaginatedList<Cooperative> GetAll(int currentPage, int itemPerPage, string searchText, bool includeDeactivated = false)
        {
            throw new NotImplementedException();
        }

        public QueryResult<Cooperative> Query(QueryStandard q)
        {
            throw new NotImplementedException();
        }

        public List<Cooperative> CooperativesByCentre(CentreEntity.CentreRef centre)
        {
            throw new NotImplementedException();
        }
    }
}

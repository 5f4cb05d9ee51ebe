/*
 * Local SQLite storage of farmers for code that uses IFarmerRepository and the domain Farmer. Save
 * and the status methods cast the incoming Farmer to MobileFarmer and defer to
 * MobileBaseRepository. Reads cast stored rows back to Farmer, and GetAll runs its own full-table
 * query through the same Database.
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
    public class MobileFarmerRepository : MobileBaseRepository<MobileFarmer>, IFarmerRepository
    {
        /// <summary>
        /// Shared with the base class; used directly by GetAll.
        /// </summary>
        private readonly Database _database;

        public MobileFarmerRepository(Database database) : base(database)
        {
            _database = database;
        }

        public ValidationResultInfo Validate(Farm itemToValidate)
        {
            throw new NotImplementedException();
        }

        public Guid Save(Farmer entity, bool? isSync = null)
        {
            var farmer = (MobileFarmer)entity;
            // Hands back the id that the base Save gives for the converted farmer.
            return base.Save(farmer);
        }

        public void SetInactive(Farmer entity)
        {
            var farmer = (MobileFarmer)entity;
            base.SetInactive(farmer);
        }

        public void SetActive(Farmer entity)
        {
            var farmer = (MobileFarmer)entity;
            base.SetActive(farmer);
        }

        public void SetAsDeleted(Farmer entity)
        {
            var farmer = (MobileFarmer)entity;
            base.SetAsDeleted(farmer);
        }

        public Farmer GetById(Guid Id, bool includeDeactivated = false)
        {
            // The stored row from the base lookup is cast to Farmer.
            return (Farmer)base.GetById(Id);
        }

        public IEnumerable<Farmer> GetAll(bool includeDeactivated = false)
        {
            // ToList reads all stored farmer rows once. The Select and Where after it are still
            // deferred, so each enumeration reconverts and refilters those rows.
            var finalQuery = _database
                .Query<MobileFarmer>("SELECT * FROM MobileFarmer")
                .ToList()
                .Select(farmer => (Farmer)farmer);
            // Only Active farmers pass, and the check runs in memory after the whole table has
            // been loaded.
            return finalQuery.Where(farmer => farmer._Status == EntityStatus.Active);

        }

        public IEnumerable<Farmer> GetItemUpdated(DateTime dateTime)
        {
            // The base returns rows updated since the given time, and each one is cast to Farmer
            // during enumeration.
            return base.GetItemUpdated(dateTime)
                        .Select(farmer => (Farmer)farmer);
        }

        public IPaginatedList<Farmer> GetAll(int currentPage, int itemPerPage, string searchText, bool includeDeactivated = false)
        {
            throw new NotImplementedException();
        }

        public QueryResult<Farmer> Query(QueryStandard q)
        {
            throw new NotImplementedException();
        }

        public List<Farmer> FarmersByCentre(CentreEntity.CentreRef centre)
        {
            throw new NotImplementedException();
        }

        public List<FarmerRef> GetFarmerRefs()
        {
            throw new NotImplementedException();
        }

        public ValidationResultInfo Validate(Farmer itemToValidate)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Stores and reads container types in the local SQLite database for callers that work with the
 * domain ContainerType. Each write converts the domain object to MobileContainerType and hands it
 * to MobileBaseRepository, and each read converts stored rows back. GetAll reads the table through
 * the same Database instance that the base class receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.Util;
using Solnoto.Core.Repository.Master.EquipmentRepository;
using Solnoto.Core.Utility.MasterData;

namespace Garrafen.Core.MasterData.Repositories
{
    public class ContainerTypeRepository : MobileBaseRepository<MobileContainerType>, IContainerTypeRepository
    {
        /// <summary>
        /// Same Database that is passed to the base constructor, kept here for the raw table query
        /// in GetAll.
        /// </summary>
        private readonly Database _database;

        public ContainerTypeRepository(Database database) : base(database)
        {
            _database = database;
        }

        public Solnoto.Core.Utility.Validation.ValidationResultInfo Validate(ContainerType itemToValidate)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns whatever id the base Save reports for the converted row.
        /// </summary>
        public Guid Save(ContainerType entity, bool? isSync = null)
        {
            var mContainerType = (MobileContainerType)entity;
            return base.Save(mContainerType);
        }

        public void SetInactive(ContainerType entity)
        {
            var mContainerType = (MobileContainerType)entity;
            base.SetInactive(mContainerType);
        }

        public void SetActive(ContainerType entity)
        {
            var mContainerType = (MobileContainerType)entity;
            base.SetActive(mContainerType);
        }

        public void SetAsDeleted(ContainerType entity)
        {
            var mContainerType = (MobileContainerType)entity;
            base.SetAsDeleted(mContainerType);
        }

        public ContainerType GetById(Guid Id, bool includeDeactivated = false)
        {
            // Casts the base lookup result back to the domain type.
            return (ContainerType)base.GetById(Id);
        }

        public IEnumerable<ContainerType> GetAll(bool includeDeactivated = false)
        {
            // Reads every row in the table and converts each one. Select and Where are deferred,
            // so conversion and filtering run again on each enumeration of the result.
            var finalQuery = _database
                .Query<MobileContainerType>("SELECT * FROM MobileContainerType")
                .Select(type => (ContainerType)type);
            // Keeps only Active rows, filtered in memory after conversion, so inactive rows are
            // still read from storage.
            return finalQuery.Where(t => t._Status == EntityStatus.Active);
        }

        public IEnumerable<ContainerType> GetItemUpdated(DateTime dateTime)
        {
            // Conversion is lazy and happens while the caller enumerates.
            return base.GetItemUpdated(dateTime)
                .Select(type => (ContainerType)type);
        }

        public IPaginatedList<ContainerType> GetAll(int currentPage, int itemPerPage, string searchText, bool includeDeactivated = false)
        {
            throw new NotImplementedException();
        }

        public QueryResult<ContainerType> Query(QueryStandard query)
        {
            throw new NotImplementedException();
        }

        public void DeleteUsage(Guid entity, ContainerUseType usage)
        {
            throw new NotImplementedException();
        }
    }
}

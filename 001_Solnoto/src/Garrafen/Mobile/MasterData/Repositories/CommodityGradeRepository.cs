/*
 * Serves CommodityGrade master data from the mobile database by converting each grade to a stored
 * MobileCommodityGrade row and back. Save and the status setters convert through a user-defined
 * implicit conversion and pass the row to the MobileBaseRepository base, and GetById converts the
 * base result back. GetAll bypasses the base and reads the MobileCommodityGrade table with raw
 * SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.Util;
using Solnoto.Core.Repository.Master.CommodityRepositories;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

namespace Garrafen.Mobile.MasterData.Repositories
{
    public class CommodityGradeRepository : MobileBaseRepository<MobileCommodityGrade>,ICommodityGradeRepository
    {
        /// <summary>
        /// Held for the raw SQL in GetAll; the same Database also goes to the base constructor.
        /// </summary>
        private readonly Database _database;
        public CommodityGradeRepository(Database database) : base(database)
        {
            _database = database;
        }

        #region CommodityGradeRepository Members

        public ValidationResultInfo Validate(CommodityGrade itemToValidate)
        {
            throw new NotImplementedException();
        }

        public Guid Save(CommodityGrade entity, bool? isSync = default(bool?))
        {
            // Relies on a user-defined conversion from CommodityGrade to MobileCommodityGrade.
            MobileCommodityGrade mcgrade = entity;
          return  base.Save(mcgrade);
        }

        public void SetInactive(CommodityGrade entity)
        {
            MobileCommodityGrade mcgrade = entity;
            base.SetInactive(mcgrade);
        }

        public void SetActive(CommodityGrade entity)
        {
            MobileCommodityGrade mcgrade = entity;
            base.SetActive(mcgrade);
        }

        public void SetAsDeleted(CommodityGrade entity)
        {
            MobileCommodityGrade mcgrade = entity;
            base.SetAsDeleted(mcgrade);
        }

        public CommodityGrade GetById(Guid Id, bool includeDeactivated = false)
        {
            // includeDeactivated is not passed on; the id alone reaches base.GetById.
            return ((CommodityGrade)base.GetById(Id));
        }

        public IEnumerable<CommodityGrade> GetAll(bool includeDeactivated = false)
        {
            // Every row of the table is loaded before the filter, and the conversion to
            // CommodityGrade is deferred until the result is enumerated.
            var mcgrades = _database.Query<MobileCommodityGrade>("SELECT * FROM MobileCommodityGrade")
                .Select((centre => (CommodityGrade) centre));

           // Only grades whose _Status is Active come back, whatever includeDeactivated says.
           return  mcgrades.Where(g => g._Status == EntityStatus.Active);
        }

        public IEnumerable<CommodityGrade> GetItemUpdated(DateTime dateTime)
        {
            throw new NotImplementedException();
        }

        public IPaginatedList<CommodityGrade> GetAll(int currentPage, int itemPerPage, string searchText, bool includeDeactivated = false)
        {
            throw new NotImplementedException();
        }

        public QueryResult<CommodityGrade> Query(QueryStandard q)
        {
            throw new NotImplementedException();
        }
        #endregion

        public QueryResult<CommodityGrade> QueryGrade(QueryGrade query)
        {
            throw new NotImplementedException();
        }
    }
}

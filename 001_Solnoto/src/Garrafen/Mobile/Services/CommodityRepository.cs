/*
 * Serves Commodity master data from the mobile database through MobileBaseRepository, converting
 * with the implicit operators defined on MobileCommodity. Writes turn each Commodity into a
 * MobileCommodity, which flattens its CommodityType into an id and a name, and hand it to the
 * base. Reads turn stored rows back into Commodity objects with a freshly built CommodityTypeRef.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Services;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.Util;
using Solnoto.Core.Repository.Master.CommodityRepositories;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

namespace Garrafen.Mobile.Services
{
    public class CommodityRepository : MobileBaseRepository<MobileCommodity>, ICommodityRepository
    {
        public CommodityRepository(Database database) : base(database)
        {

        }
        #region Implementation of IRepositoryMaster<Commodity>

        public ValidationResultInfo Validate(Commodity itemToValidate)
        {
            throw new NotImplementedException();
        }

        public Guid Save(Commodity entity, bool? isSync = default(bool?))
        {
            // The explicit cast invokes MobileCommodity's implicit operator, which reads
            // entity.CommodityType.Id and Name; the status setters below convert the same way.
            MobileCommodity mcommodity = (MobileCommodity)entity;
            return base.Save(mcommodity);
        }

        public void SetInactive(Commodity entity)
        {
            MobileCommodity mcommodity = (MobileCommodity)entity;
            base.SetInactive(mcommodity);
        }

        public void SetActive(Commodity entity)
        {
            MobileCommodity mcommodity = (MobileCommodity)entity;
            base.SetActive(mcommodity);
        }

        public void SetAsDeleted(Commodity entity)
        {
            MobileCommodity mcommodity = (MobileCommodity)entity;
            base.SetAsDeleted(mcommodity);
        }

        public Commodity GetById(Guid Id, bool includeDeactivated = false)
        {
            // includeDeactivated is not forwarded, so the base lookup runs with its own default.
            return (Commodity)base.GetById(Id);
        }

        public IEnumerable<Commodity> GetAll(bool includeDeactivated = false)
        {

            // ToList fixes the base result at call time, but the Select that builds each Commodity
            // still runs lazily, so each enumeration creates new Commodity objects.
            return (base.GetAll(includeDeactivated)).ToList().Select(commodity => (Commodity)commodity);
        }

        public IEnumerable<Commodity> GetItemUpdated(DateTime dateTime)
        {
            throw new NotImplementedException();
        }

        public IPaginatedList<Commodity> GetAll(int currentPage, int itemPerPage, string searchText, bool includeDeactivated = false)
        {
            throw new NotImplementedException();
        }
        #endregion

        public IEnumerable<CommodityGrade> GetAllGradeByCommodityId(Guid commodityId, bool includeDeactivated = false)
        {
            throw new NotImplementedException();
        }

        public QueryResult<Commodity> Query(QueryStandard q)
        {
            throw new NotImplementedException();
        }
    }
}

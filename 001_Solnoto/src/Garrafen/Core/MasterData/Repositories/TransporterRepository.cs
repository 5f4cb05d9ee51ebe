/*
 * Adapts the handheld store's MobileTransporter rows to the ITransporterRepository contract, which
 * speaks in CostCentre. Transporter here is the type aliased from the Solnoto.Core.Core namespace.
 * Write calls cast the incoming CostCentre to that Transporter, convert it to MobileTransporter
 * and pass it to the generic base repository. Reads convert base results or raw query rows back to
 * Transporter. Unlike the store repository, GetAll returns only active entries.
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
using Transporter = Solnoto.Core.Core.Domain.Master.CostCentreEntities.Transporter;

namespace Garrafen.Core.MasterData.Repositories
{
    public class TransporterRepository: MobileBaseRepository<MobileTransporter>, ITransporterRepository
    {
        /// <summary>
        /// Used directly for the raw SQL query in GetAll.
        /// </summary>
        private readonly Database _database;
        public TransporterRepository(Database database):base(database)
        {
            _database = database;
        }

        public Guid Save(CostCentre entity, bool? isSync = null)
        {
            // Throws InvalidCastException when the CostCentre is not this Transporter type. isSync
            // is not used.
            var mobileTransporter = (MobileTransporter)(Transporter)entity;
            return base.Save(mobileTransporter);
        }

        public void SetInactive(CostCentre entity)
        {
            // Follows the same cast-and-convert path as Save, then hands the row to the base
            // SetInactive.
            var mobileTransporter = (MobileTransporter)(Transporter)entity;
            base.SetInactive(mobileTransporter);
        }

        public void SetActive(CostCentre entity)
        {
            var mobileTransporter = (MobileTransporter)(Transporter)entity;
            base.SetActive(mobileTransporter);
        }

        public void SetAsDeleted(CostCentre entity)
        {
            var mobileTransporter = (MobileTransporter)(Transporter)entity;
            base.SetAsDeleted(mobileTransporter);
        }

        public new CostCentre GetById(Guid Id, bool includeDeactivated = false)
        {
           // includeDeactivated is not forwarded, so whether inactive rows come back depends only
           // on the base GetById.
           return (Transporter) base.GetById(Id);
        }

        public new IEnumerable<CostCentre> GetAll(bool includeDeactivated = false)
        {
            // Reads every MobileTransporter row and converts each one to Transporter. Select and
            // Where are deferred, so conversion and filtering happen only when the result is
            // enumerated.
            var transporters = _database.Query<MobileTransporter>("SELECT * FROM MobileTransporter").Select(transporter => (Transporter)transporter);
            // Keeps only entries whose status is Active, whatever includeDeactivated says, so this
            // method never returns anything else.
            return transporters.Where(t => t._Status == EntityStatus.Active);
        }

        public new IEnumerable<CostCentre> GetItemUpdated(DateTime dateTime)
        {
            // Converts each updated row from the base to Transporter lazily, with no status filter
            // applied here.
            return base.GetItemUpdated(dateTime).Select(transporter => (Transporter)transporter);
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

        public QueryResult<Transporter> Query(QueryStandard query)
        {
            throw new NotImplementedException();
        }

        public List<Transporter> GetTransportersForHub(CostCentreRef hub)
        {
            throw new NotImplementedException();
        }

        public ValidationResultInfo Validate(CostCentre itemToValidate)
        {
            throw new NotImplementedException();
        }
    }
}

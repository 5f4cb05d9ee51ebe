/*
 * Serves Centre master data from the mobile database by mapping each Centre to a stored
 * MobileCentre and back. Writes convert through a user-defined implicit conversion and hand the
 * row to the MobileBaseRepository base. GetAll reads the MobileCentre table with raw SQL and
 * converts each row on the way out. The farmer and cooperative lookups take every record from the
 * injected repositories and filter them in memory by the centre ids listed in their BuyingCentres.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Services;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Master.Util;
using Solnoto.Core.Repository;
using Solnoto.Core.Repository.Master;
using Solnoto.Core.Repository.Master.CentreRepositories;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;
using SQLiteNetExtensions.Extensions;
using Route = Garrafen.Core.MasterData.MobileRoute;

namespace Garrafen.Mobile.MasterData.Repositories
{
    public class CentreRepository :  MobileBaseRepository<MobileCentre>, ICentreRepository
    {
        /// <summary>
        /// Kept alongside the base class's copy for the raw SQL query in GetAll.
        /// </summary>
        private readonly Database _database;
        private IFarmerRepository _farmerRepository;
        private ICooperativeRepository _cooperativeRepository;
        public CentreRepository(Database database, IFarmerRepository farmerRepository,ICooperativeRepository cooperativeRepository) : base(database)
        {
            _database = database;
            _farmerRepository = farmerRepository;
            _cooperativeRepository = cooperativeRepository;
        }

        #region IRepositoryMaster<Centre> Members

        public ValidationResultInfo Validate(Centre itemToValidate)
        {
            throw new NotImplementedException();
        }

        public Guid Save(Centre entity, bool? isSync = default(bool?))
        {
            // The assignment runs a user-defined conversion from Centre to MobileCentre, and
            // SetInactive, SetActive and SetAsDeleted below convert the same way.
            MobileCentre mcentre = entity;
          return  base.Save(mcentre);
        }

        public void SetInactive(Centre entity)
        {
            MobileCentre mcentre = entity;
            base.SetInactive(mcentre);
        
        }

        public void SetActive(Centre entity)
        {
            MobileCentre mcentre = entity;
            base.SetActive(mcentre);
        }

        public void SetAsDeleted(Centre entity) 
        {
            MobileCentre mcentre = entity;
            base.SetAsDeleted(mcentre);
        }

        public Centre GetById(Guid Id, bool includeDeactivated = false)
        {
            // Only the id is passed to base.GetById, so includeDeactivated has no effect in this
            // method.
            return (Centre)base.GetById(Id);
        }

        public IEnumerable<Centre> GetAll(bool includeDeactivated = false)
        {
            // Select and Where are deferred, so the conversion and the Active filter run when the
            // caller enumerates. includeDeactivated is not consulted, so a centre with any status
            // other than Active is never returned.
            var mcentres = _database.Query<MobileCentre>("SELECT * FROM MobileCentre")
                .Select(centre => (Centre)centre);

            return mcentres.Where(centre => centre._Status == EntityStatus.Active);

        }

        public IEnumerable<Centre> GetItemUpdated(DateTime dateTime)
        {
            var mcentres = base.GetItemUpdated(dateTime).Select(centre => (Centre)centre);
            return mcentres;
        }

        public IPaginatedList<Centre> GetAll(int currentPage, int itemPerPage, string searchText, bool includeDeactivated = false)
        {
            throw new NotImplementedException();
        }

        public List<Centre> GetByHubId(Guid hubId, bool includeDeactivated = false)
        {
            throw new NotImplementedException();
        }

        public QueryResult<Centre> Query(QueryStandard query)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region ICentreRepository Memebers

        public List<Centre> GetByRouteIdAllocation(RouteRef routeRef)
        {
            throw new NotImplementedException();
        }
        #endregion

        public List<Farmer> GetAllFarmersForCentre(CentreRef centreRef)
        {
            var farmersForCentre = new List<Farmer>();
            // If the centre is not found, thecentre is null and an empty list is returned.
            var thecentre = GetById(centreRef.Id);
            if (thecentre == null)
                return farmersForCentre;
            var allfarmers = _farmerRepository.GetAll(false);
            // A farmer is kept when any of its buying centres has this id. For example, a farmer
            // with buying centres A and B is returned once for A and once for B. Only farmers
            // returned by GetAll(false) are considered.
            var thefarmers = allfarmers.Where(f => f.BuyingCentres.Select(c => c.Centre.Id).Contains(thecentre.Id));
            return thefarmers.ToList();
        }



        #region CentreRepository Specific


        public List<Cooperative> GetAllCooperativesForCentre(CentreRef centreRef)
        {
            var cooperativesForCentre = new List<Cooperative>();
            var thecentre = GetById(centreRef.Id);
            var allcooperative = _cooperativeRepository.GetAll();
            foreach (var cooperative in allcooperative.ToList())
            {
                // Unlike the farmer lookup, a missing centre does not end the search: thecentre is
                // then null and a cooperative matches on centreRef.Id alone.
                if (cooperative.BuyingCentres.Any(centre => centre.Centre.Id == centreRef.Id && (thecentre == null || centre.Centre.Id == thecentre.Id)))
                {
                    // Skips a cooperative already in the result, as judged by Cooperative's
                    // equality.
                    if (!cooperativesForCentre.Contains(cooperative))
                    { cooperativesForCentre.Add(cooperative); }
                }
            }

            return cooperativesForCentre;
        }
        #endregion
    }
}

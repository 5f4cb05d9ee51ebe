/*
 * Serves Route master data from the mobile database, mapping each Route to a stored MobileRoute
 * and back through user-defined implicit conversions. Writes convert and hand the row to the
 * MobileBaseRepository base. Reads pass includeDeactivated through to the base and convert each
 * result back to Route. The purchasing-clerk lookup collects route ids from the clerk's
 * assignments and filters the full route list against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData;
using Garrafen.Core.Storage;
using Garrafen.Mobile.MasterData.Repositories;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Master.Util;
using Solnoto.Core.Repository;
using Solnoto.Core.Repository.Master;
using Solnoto.Core.Repository.Master.CentreRepositories;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;
using Route = Solnoto.Core.Domain.Master.CostCentreEntities.Route;

namespace Garrafen.Mobile.Services
{
    public class RouteRepository : MobileBaseRepository<MobileRoute>, IRouteRepository
    {
        private readonly Database _database;
        private IFarmerRepository _farmerRepository;
        private ICentreRepository _centreRepository;
        /// <summary>
        /// The farmer and centre repositories are injected for the route-based farmer lookup.
        /// </summary>
        public RouteRepository(Database database, IFarmerRepository farmerRepository, ICentreRepository centreRepository) : base(database)
        {
            _database = database;
            _farmerRepository = farmerRepository;
            _centreRepository = centreRepository;
        }

        #region Implementation of IRepositoryMaster<Route>

        public Guid Save(Route entity, bool? isSync = default(bool?))
        {
            // Relies on a user-defined conversion from Route to MobileRoute, as do the three
            // status setters below.
            MobileRoute croute = entity;
            return base.Save(croute);
        }

        public void SetInactive(Route entity)
        {
            MobileRoute croute = entity;
            base.SetInactive(croute);
        }

        public void SetActive(Route entity)
        {
            MobileRoute croute = entity;
            base.SetActive(croute);
        }

        public void SetAsDeleted(Route entity)
        {
            MobileRoute croute = entity;
            base.SetAsDeleted(croute);
        }

        public Route GetById(Guid Id, bool includeDeactivated = false)
        {
            // Unlike the centre and commodity repositories, this one forwards includeDeactivated
            // to the base lookup.
            return (Route)base.GetById(Id, includeDeactivated);
        }

        public IEnumerable<Route> GetAll(bool includeDeactivated = false)
        {
           // The Select is deferred, so each MobileRoute is converted only when the caller
           // enumerates the result.
           var routes = base.GetAll(includeDeactivated).Select(c => (Route) c);
            return routes;
        }

        public IEnumerable<Route> GetItemUpdated(DateTime dateTime)
        {
            return base.GetItemUpdated(dateTime).Select(c=>(Route)c);
        }

        public IPaginatedList<Route> GetAll(int currentPage, int itemPerPage, string searchText, bool includeDeactivated = false)
        {
            throw new NotImplementedException();
        }
        #endregion

        public QueryResult<Route> Query(QueryStandard query)
        {
            throw new NotImplementedException();
        }

        #region IRouteRepository memebrs

        public List<Route> RoutesByHubAllocation(CostCentreRef hub)
        {
            throw new NotImplementedException();
        }

        public List<Farmer> GetAllFarmersForRoute(RouteRef route)
        {
            var allfarmers = _farmerRepository.GetAll();
            // Matches centres to the route by comparing each centre's Route.Id with the requested
            // id.
            var allcentre = _centreRepository.GetAll()
                .Where(centre => centre.Route.Id == route.Id);
            var allcentreRef = allcentre.Select(i=>i.GetMasterDataRef());
            return  new List<Farmer>();
        }
        #endregion

        public ValidationResultInfo Validate(Route itemToValidate)
        {
            throw new NotImplementedException();
        }

        #region IPurchasingClerkRouteRepository members

        public List<Route> GeByPurchasingClerkId(List<PurchasingClerkRoute> purchasingClerkRoutes)
        {
            // A null list throws ArgumentNullException from Select. Duplicate assignments do no
            // harm because the filter runs over stored routes: clerk routes R1, R1, R3 against
            // stored R1, R2, R3 return R1 and R3 once each, in storage order.
            var routesForclerk = purchasingClerkRoutes.Select(route => route.Route.Id).ToList();
            // GetAll() runs with its default includeDeactivated of false, and each candidate route
            // costs a linear search of the id list.
            return GetAll().ToList().Where(route => routesForclerk.Contains(route.Id)).ToList();
        }
        #endregion
    }
}

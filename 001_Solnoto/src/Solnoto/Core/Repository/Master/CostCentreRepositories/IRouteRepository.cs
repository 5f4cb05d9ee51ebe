/*
 * Declares route storage: shared master-data and validation members, a standard query, and lookups
 * by hub allocation, by clerk-route links and of farmers.
 */
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface IRouteRepository : IRepositoryMaster<Route>, IValidation<Route>
    {
        QueryResult<Route> Query(QueryStandard query);

        List<Route> RoutesByHubAllocation(CostCentreRef hub);
        /// <summary>
        /// Takes a list of PurchasingClerkRoute records rather than a single id, and maps them to
        /// routes.
        /// </summary>
        List<Route> GeByPurchasingClerkId(List<PurchasingClerkRoute> PurchasingClerkRoutes);

        /// <summary>
        /// Returns Farmer entities from the supplier domain for one route reference.
        /// </summary>
        List<Farmer> GetAllFarmersForRoute(RouteRef route);
    }
}

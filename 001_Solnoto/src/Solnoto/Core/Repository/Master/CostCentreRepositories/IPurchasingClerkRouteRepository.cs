/*
 * Declares storage for clerk-to-route links: shared master-data and validation members, plus
 * delete by id, a query and lookup by clerk.
 */
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface IPurchasingClerkRouteRepository : IRepositoryMaster<PurchasingClerkRoute>,
        IValidation<PurchasingClerkRoute>
    {
        void Delete(Guid id);

        /// <summary>
        /// Returns a plain IEnumerable filtered by QueryPurchasingClerkRoute, not a QueryResult
        /// like the other queries.
        /// </summary>
        IEnumerable<PurchasingClerkRoute> Query(QueryPurchasingClerkRoute query);


        IEnumerable<PurchasingClerkRoute> GetRoutesForClerk(Guid id);
    }
}

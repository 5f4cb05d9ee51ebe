/*
 * Extends the cost-centre contract for purchasing clerks with lookup by route and by user id.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface IPurchasingClerkRepository : ICostCentreRepository
    {
        List<PurchasingClerk> GetByRoute(RouteRef route);

        /// <summary>
        /// Returns one clerk for a user id; callers that omit includeDeactivated pass false.
        /// </summary>
        PurchasingClerk GetByUserId(Guid id, bool includeDeactivated = false);
    }
}

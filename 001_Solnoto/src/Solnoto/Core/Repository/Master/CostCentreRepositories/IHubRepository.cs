/*
 * Extends the cost-centre contract for hubs with a typed query and the store and stack references
 * held in a hub.
 */
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface IHubRepository : ICostCentreRepository
    {
        /// <summary>
        /// Sits beside the inherited Query(QueryBase): the parameter types differ, and so do the
        /// result types.
        /// </summary>
        QueryResult<Hub> Query(QueryStandard query);

        List<CostCentreRef> GetStoresInHub(CostCentreRef hub);

        List<CostCentreRef> GetStacksInHub(CostCentreRef hub);
    }
}

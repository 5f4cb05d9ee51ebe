/*
 * Extends the cost-centre contract with a query returning Store results and taking the standard
 * query type.
 */
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface IStoreRepository : ICostCentreRepository
    {
        QueryResult<Store> Query(QueryStandard query);
    }
}

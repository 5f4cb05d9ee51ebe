/*
 * Declares region storage: shared master-data and validation members, plus a query that takes the
 * standard query type.
 */
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface IRegionRepository : IRepositoryMaster<Region>, IValidation<Region>
    {
        QueryResult<Region> Query(QueryStandard query);
    }
}

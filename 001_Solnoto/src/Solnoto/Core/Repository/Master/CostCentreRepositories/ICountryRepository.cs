/*
 * Declares country storage: shared master-data and validation members, plus a query that takes the
 * standard query type.
 */
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface ICountryRepository : IRepositoryMaster<Country>, IValidation<Country>
    {
        QueryResult<Country> Query(QueryStandard query);
    }
}

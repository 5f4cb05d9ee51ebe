/*
 * Declares the storage contract for commodity inspection properties: the shared master-data
 * repository and validation members, plus a query that takes the standard query type.
 */
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Repository.Master.CommodityRepositories
{
    public interface ICommodityInspectionPropertyRepository : IRepositoryMaster<CommodityInspectionProperty>, IValidation<CommodityInspectionProperty>
    {
        QueryResult<CommodityInspectionProperty> Query(QueryStandard q);
    }
}

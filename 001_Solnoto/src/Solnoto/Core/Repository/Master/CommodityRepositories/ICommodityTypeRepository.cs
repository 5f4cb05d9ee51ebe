/*
 * Declares commodity-type storage: shared master-data and validation members, a standard query,
 * and lookup by name.
 */
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Repository.Master.CommodityRepositories
{
    public interface ICommodityTypeRepository : IRepositoryMaster<CommodityType>, IValidation<CommodityType>
    {
        QueryResult<CommodityType> Query(QueryStandard query);

        /// <summary>
        /// Returns one CommodityType for a name, not a list.
        /// </summary>
        CommodityType GetByName(string name);
    }
}

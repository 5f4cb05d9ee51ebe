/*
 * Declares commodity storage: the shared master-data and validation members, grade lookup by
 * commodity id, and a query that takes the standard query type.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Repository.Master.CommodityRepositories
{
    public interface ICommodityRepository : IRepositoryMaster<Commodity>, IValidation<Commodity>
    {
        /// <summary>
        /// Returns grades for one commodity id; callers that omit includeDeactivated pass false.
        /// </summary>
        IEnumerable<CommodityGrade> GetAllGradeByCommodityId(Guid commodityId, bool includeDeactivated = false);

        QueryResult<Commodity> Query(QueryStandard q);
    }
}

/*
 * Commodity grades by id through the master repository, with nothing added.
 */
using Solnoto.Core.Domain.Master.CommodityEntities;

namespace Solnoto.Core.Repository.Master.CommodityRepositories
{
    public interface ICommodityGradeRepository : IRepositoryMaster<CommodityGrade>
    {
    }
}

/*
 * Declares container-type storage: shared master-data and validation members, plus a query that
 * takes the standard query type.
 */
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Repository.Master.EquipmentRepository
{
    public interface IContainerTypeRepository : IRepositoryMaster<ContainerType>, IValidation<ContainerType>
    {
        QueryResult<ContainerType> Query(QueryStandard query);
    }
}

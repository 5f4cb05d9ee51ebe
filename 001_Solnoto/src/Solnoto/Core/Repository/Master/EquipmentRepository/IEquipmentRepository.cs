/*
 * Declares equipment storage: shared master-data and validation members, plus a query that takes
 * QueryEquipment rather than the standard query type.
 */
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Repository.Master.EquipmentRepository
{
    public interface IEquipmentRepository : IRepositoryMaster<Equipment>, IValidation<Equipment>
    {
        QueryResult<Equipment> Query(QueryEquipment query);
    }
}

/*
 * Declares storage for master-data allocations: shared master-data and validation members, lookup
 * by allocation type, and delete by allocation id.
 */
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Utility.Validation;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Master.MasterDataAllocationRepositories
{
    public interface IMasterDataAllocationRepository : IRepositoryMaster<MasterDataAllocation>, IValidation<MasterDataAllocation>
    {
        /// <summary>
        /// Both entity id parameters default to new Guid(), the all-zero Guid, when a caller omits
        /// them; includeDeactivated defaults to false.
        /// </summary>
        List<MasterDataAllocation> GetByAllocationType(MasterDataAllocationType allocationType, Guid entityAId = new Guid(), Guid entityBId = new Guid(), bool includeDeactivated = false);

        /// <summary>
        /// Reports the outcome of the delete as a bool.
        /// </summary>
        bool DeleteAllocation(Guid allocationId);
    }
}

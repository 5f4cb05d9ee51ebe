/*
 * Store cost centre. Each constructor sets the type to Store after the base constructor runs, and
 * its master-data kind is Store.
 */
using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// A hub's store, the parent of its stacks.
    /// </summary>
    public class Store : CostCentre
    {
        /// <summary>
        /// Chains with Guid.Empty, so this form still gets the type set.
        /// </summary>
        public Store()
            : this(Guid.Empty)
        {
        }

        public Store(Guid id)
            : base(id)
        {
            CostCentreType = CostCentreType.Store;
        }

        public Store(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus status)
            : base(id, dateCreated, dateLastUpdated, status)
        {
            CostCentreType = CostCentreType.Store;
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Store; }
        }
    }
}

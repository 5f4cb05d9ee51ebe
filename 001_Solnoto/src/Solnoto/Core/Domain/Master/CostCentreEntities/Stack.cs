/*
 * Stack cost centre. Each constructor sets the type to Stack after the base constructor runs, and
 * its master-data kind is Stack.
 */
using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// A stack in a store.
    /// </summary>
    public class Stack : CostCentre
    {
        /// <summary>
        /// Chains with Guid.Empty, so this form still gets the type set.
        /// </summary>
        public Stack()
            : this(Guid.Empty)
        {
        }

        public Stack(Guid id)
            : base(id)
        {
            CostCentreType = CostCentreType.Stack;
        }

        public Stack(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus status)
            : base(id, dateCreated, dateLastUpdated, status)
        {
            CostCentreType = CostCentreType.Stack;
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Stack; }
        }
    }
}

/*
 * Cost centre for accepted-grade stock. Every constructor sets the type to HubAcceptedGrade after
 * the base constructor runs, and MasterDataType reports AcceptedGradeStore.
 */
using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// The store of commodity that passed grading at a hub.
    /// </summary>
    public class HubAcceptedGradeStore : CostCentre
    {
        /// <summary>
        /// Chains to the id constructor with Guid.Empty, so this form still gets the type set.
        /// </summary>
        public HubAcceptedGradeStore()
            : this(Guid.Empty)
        {
        }

        public HubAcceptedGradeStore(Guid id)
            : base(id)
        {
            CostCentreType = CostCentreType.HubAcceptedGrade;
        }

        public HubAcceptedGradeStore(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus status)
            : base(id, dateCreated, dateLastUpdated, status)
        {
            CostCentreType = CostCentreType.HubAcceptedGrade;
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.AcceptedGradeStore; }
        }
    }
}

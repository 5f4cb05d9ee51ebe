/*
 * Cost centre for rejected-grade stock. Every constructor sets the type to HubRejectedGrade after
 * the base constructor runs, and MasterDataType reports RejectedGradeStore.
 */
using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// The store of commodity that failed grading at a hub.
    /// </summary>
    public class HubRejectedGradeStore : CostCentre
    {
        /// <summary>
        /// Chains to the id constructor with Guid.Empty, so this form still gets the type set.
        /// </summary>
        public HubRejectedGradeStore()
            : this(Guid.Empty)
        {
        }

        public HubRejectedGradeStore(Guid id)
            : base(id)
        {
            CostCentreType = CostCentreType.HubRejectedGrade;
        }

        public HubRejectedGradeStore(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus status)
            : base(id, dateCreated, dateLastUpdated, status)
        {
            CostCentreType = CostCentreType.HubRejectedGrade;
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.RejectedGradeStore; }
        }
    }
}

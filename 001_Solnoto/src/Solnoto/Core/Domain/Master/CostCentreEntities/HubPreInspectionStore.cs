/*
 * Cost centre for stock awaiting inspection. Every constructor sets the type to HubPreInspection
 * after the base constructor runs, and MasterDataType reports PreInspectionStore.
 */
using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// The store where commodity waits for inspection at a hub.
    /// </summary>
    public class HubPreInspectionStore : CostCentre
    {
        /// <summary>
        /// Chains to the id constructor with Guid.Empty, so this form still gets the type set.
        /// </summary>
        public HubPreInspectionStore()
            : this(Guid.Empty)
        {
        }

        public HubPreInspectionStore(Guid id)
            : base(id)
        {
            CostCentreType = CostCentreType.HubPreInspection;
        }

        public HubPreInspectionStore(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus status)
            : base(id, dateCreated, dateLastUpdated, status)
        {
            CostCentreType = CostCentreType.HubPreInspection;
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.PreInspectionStore; }
        }
    }
}

/*
 * Cost centre for purchased stock. Every constructor sets the type to HubPurchasingStore after the
 * base constructor runs, and MasterDataType reports HubPurchasingStore.
 */
using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// The store that receives a hub's purchases.
    /// </summary>
    public class HubPurchasingStore : CostCentre
    {
        /// <summary>
        /// Chains to the id constructor with Guid.Empty, so this form still gets the type set.
        /// </summary>
        public HubPurchasingStore()
            : this(Guid.Empty)
        {
        }

        public HubPurchasingStore(Guid id)
            : base(id)
        {
            CostCentreType = CostCentreType.HubPurchasingStore;
        }

        public HubPurchasingStore(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus status)
            : base(id, dateCreated, dateLastUpdated, status)
        {
            CostCentreType = CostCentreType.HubPurchasingStore;
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.HubPurchasingStore; }
        }
    }
}

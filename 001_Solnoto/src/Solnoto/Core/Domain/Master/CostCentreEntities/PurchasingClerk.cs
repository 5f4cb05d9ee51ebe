/*
 * Clerk cost centre that links a user ref to the routes the clerk buys on. Every constructor sets
 * the type to PurchasingClerk after the base constructor runs.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.Master.UserEntities;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// A field clerk who buys at centres on behalf of a hub.
    /// </summary>
    public class PurchasingClerk : CostCentre
    {
        public PurchasingClerk()
            : this(Guid.Empty)
        {
        }

        public PurchasingClerk(Guid id)
            : base(id)
        {
            CostCentreType = CostCentreType.PurchasingClerk;
        }

        public PurchasingClerk(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus status)
            : base(id, dateCreated, dateLastUpdated, status)
        {
            CostCentreType = CostCentreType.PurchasingClerk;
        }

        /// <summary>
        /// The kind reported is FieldClerk. MasterDataCollective has no PurchasingClerk member.
        /// </summary>
        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.FieldClerk; }
        }

        public UserRef User { get; set; }

        /// <summary>
        /// Null until assigned, because no constructor creates the list.
        /// </summary>
        public List<PurchasingClerkRoute> PurchasingClerkRoutes { get; set; }
    }
}

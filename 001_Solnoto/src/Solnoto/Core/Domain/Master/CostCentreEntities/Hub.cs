using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// A buying hub, the parent of its routes and stores.
    /// </summary>
    public class Hub : CostCentre
    {
        public Hub()
            : this(Guid.Empty)
        {
        }

        public Hub(Guid id)
            : base(id)
        {
            CostCentreType = CostCentreType.Hub;
        }

        public Hub(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus status)
            : base(id, dateCreated, dateLastUpdated, status)
        {
            CostCentreType = CostCentreType.Hub;
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Hub; }
        }

        public RegionRef Region { get; set; }

        /// <summary>
        /// The hub's own sync address or addresses, comma separated.
        /// </summary>
        public string LocalSyncUrl { get; set; }
    }
}

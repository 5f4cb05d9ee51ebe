using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// Holds commodity while it is in transit; the base of Transporter.
    /// </summary>
    public abstract class InventoryInTransitWarehouse : CostCentre
    {
        protected InventoryInTransitWarehouse(Guid id)
            : base(id)
        {
            CostCentreType = CostCentreType.Transporter;
        }

        protected InventoryInTransitWarehouse(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus status)
            : base(id, dateCreated, dateLastUpdated, status)
        {
            CostCentreType = CostCentreType.Transporter;
        }
    }
}

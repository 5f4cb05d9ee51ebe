/*
 * Declares lookups that resolve a CommodityInventoryOwnership record to its owning Farmer,
 * Cooperative or Producer, with one method for each kind of owner.
 */
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;

namespace Solnoto.Core.Services.Inventory
{
    public interface ICommodityOwnershipService
    {
        Farmer LookupFarmer(CommodityInventoryOwnership farmerOwned);
        Cooperative LookupCooperative(CommodityInventoryOwnership coopOwned);
        Producer LookupProducer(CommodityInventoryOwnership producerOwner);
    }

    
}

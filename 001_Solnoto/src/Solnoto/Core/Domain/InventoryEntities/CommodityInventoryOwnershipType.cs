/*
 * Ownership kinds run from 1 to 5, with None at 99, so value 0 has no member.
 */
namespace Solnoto.Core.Domain.InventoryEntities
{
    public enum CommodityInventoryOwnershipType
    {
        OwnedByProducer=1,
        OwnedByFarmer=2,
        OwnedByCoop=3,
        WarehouseReceiptAllocated = 4,
        WarehouseReceiptDeallocated = 5,
        None =99
    }
}

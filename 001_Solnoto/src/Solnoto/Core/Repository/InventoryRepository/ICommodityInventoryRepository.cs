/*
 * Declares a read of the stored balance of one grade at a stack for one owner.
 */
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.Repository.InventoryRepository
{
    public interface ICommodityInventoryRepository
    {
        StackCommodityWithOwnershipInventory GetOwnedGradedCommodityForStack(CostCentreRef stack, CommodityGradeRef grade, CommodityInventoryOwnership owner);
    }
}

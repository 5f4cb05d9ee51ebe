/*
 * Generic holders that group CommodityInventory balances, one by owner and one by cost-centre
 * reference. Neither list is created here, so each stays null until a caller assigns it.
 */
using System.Collections.Generic;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.Repository.InventoryRepository
{
    public class OwnerGroupedCommodityInventory<T> where T : CommodityInventory
    {
        public CommodityInventoryOwnership Owner { get; set; }
        public List<T> OwnerInventoryBalances { get; set; }
    }

    public class CostCentreGroupedCommodityInventory<T> where T : CommodityInventory
    {
        public CostCentreRef CostCentre { get; set; }
        public List<T> CostCentreInventoryBalances { get; set; }
    }
}

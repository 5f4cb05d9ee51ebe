/*
 * Describes a quantity of one commodity grade, with its ownership, held at a cost centre, and
 * builds one from a stack inventory record.
 */
using System.ComponentModel.DataAnnotations;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches
{
    public class InventoryBatch : CommodityBatch
    {
        /// <summary>
        /// Copies the grade, owner and storage cost centre references from the inventory record but
        /// takes the quantity from the caller rather than from the record.
        /// </summary>
        public static InventoryBatch FromInventory(StackCommodityWithOwnershipInventory inventory,
                                                   CommodityUnitOfMeasure quantity)
        {
            return new InventoryBatch
                       {
                           CommodityGrade = inventory.GradedCommodityRef,
                           Quantity = quantity,
                           Ownership = inventory.OwnedBy,
                           StoredAtCostCentre = inventory.StoredAtCostCentreRef
                       };
        }

        /// <summary>
        /// All four properties carry Required, so DataAnnotations validation rejects a batch
        /// missing any of them.
        /// </summary>
        [Required]
        public CostCentreRef StoredAtCostCentre { get; set; }

        [Required]
        public CommodityGradeRef CommodityGrade { get; set; }

        [Required]
        public CommodityUnitOfMeasure Quantity { get; set; }

        [Required]
        public CommodityInventoryOwnership Ownership { get; set; }

        public override CommodityBatchType CommodityBatchType
        {
            get { return CommodityBatchType.Inventory; }
        }
    }
}

/*
 * Declares paired workflows for allocating hub inventory to a warehouse receipt and for reversing
 * that allocation. Each has its own document type and its own SubmitChanges.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
using Solnoto.Core.Workflow.WorkflowShared;
using System.Collections.Generic;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;

namespace Solnoto.Core.Workflow.WarehouseReceiptWorkflow
{
    public interface IAllocateInventoryToWarehouseReceiptWorkflow
    {
        /// <summary>
        /// Takes the receipt id, the hub, the grade, the original ownership and a list of amounts
        /// per store.
        /// </summary>
        AllocateInventoryToWarehouseReceiptDocument Allocate(DocumentWorkflowOriginationInfo originationInfo, System.Guid warehouseReceiptId, CostCentre hub, CommodityGrade commodityGrade, CommodityInventoryOwnership originalOwnership, List<AmountPerStore> amountPerStores);

        void SubmitChanges(AllocateInventoryToWarehouseReceiptDocument allocateInventoryToWarehouseReceiptDocument);
    }

    public interface IDeallocateInventoryFromWarehouseReceiptWorkflow
    {
        /// <summary>
        /// Works from an existing allocation document rather than from quantities, so an allocation
        /// must exist before it can be reversed.
        /// </summary>
        DeallocateInventoryFromWareHouseReceiptDocument Deallocate(DocumentWorkflowOriginationInfo originationInfo, AllocateInventoryToWarehouseReceiptDocument warehouseReceiptAlocationdoc);

        void SubmitChanges(DeallocateInventoryFromWareHouseReceiptDocument document);
    }
}

/*
 * Declares the inventory journal operations on commodity stock held at cost centres. Low-level
 * methods act on a grade, a quantity as CommodityUnitOfMeasure, an ownership and one or two cost
 * centres. They also carry a timestamp, the document reference, transaction info and a separate
 * start day of validity. Document-level methods take a whole reception grading, transfer, release
 * or warehouse receipt document. Where a low-level method takes two cost centres or two ownerships
 * it returns an array of InventoryJournalResult; where it takes one of each, it returns a single
 * result.
 */
using System;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;

namespace Solnoto.Core.Workflow.InventoryWorkflow
{
    public interface ICommodityInventoryWorkflow
    {

        /// <summary>
        /// dateTimeStamp and startDayOfValidity are separate DateTime parameters, so the journal
        /// time and the day from which the entry counts are passed independently.
        /// </summary>
        InventoryJournalResult CommodityInventoryAddToCostCentre(CommodityGradeRef gradedCommodityRef, CommodityUnitOfMeasure value, CommodityInventoryOwnership ownedBy, CostCentreRef storeAtCostCentreRef,DateTime dateTimeStamp, DocumentRef documentId,InventoryJournalTransactionInfo transactionInfo,DateTime startDayOfValidity);
        
        /// <summary>
        /// Takes a source and a destination cost centre under one ownership and returns an array of
        /// results, not a single one.
        /// </summary>
        InventoryJournalResult[] CommodityInventoryTransferBetweenCostCentres(CommodityGradeRef gradedCommodityRef, CommodityUnitOfMeasure value, CommodityInventoryOwnership ownedBy, CostCentreRef sourceStoreAtCostCentreId, CostCentreRef destinationStoredAtCostCentreId, DateTime dateTimeStamp, DocumentRef documentId, InventoryJournalTransactionInfo inventoryJournalTransactionInfo,DateTime startDayOfValidity);

        /// <summary>
        /// Has the same parameter list as the add and release methods; only the method chosen tells
        /// them apart.
        /// </summary>
        InventoryJournalResult CommodityInventoryAdjustInCostCentre(CommodityGradeRef gradedCommodityRef, CommodityUnitOfMeasure value, CommodityInventoryOwnership ownedBy, CostCentreRef storeAtCostCentreRef, DateTime dateTimeStamp,DocumentRef documentId, InventoryJournalTransactionInfo inventoryJournalTransactionInfo, DateTime startDayOfValidity);

        InventoryJournalResult CommodityInventoryReleaseFromCostCentre(CommodityGradeRef gradedCommodityRef, CommodityUnitOfMeasure value, CommodityInventoryOwnership ownedBy, CostCentreRef storeAtCostCentreRef, DateTime dateTimeStamp, DocumentRef documentId, InventoryJournalTransactionInfo inventoryJournalTransactionInfo, DateTime startDayOfValidity);
        
        /// <summary>
        /// Keeps a single cost centre but moves stock from one ownership to another, so the result
        /// is an array.
        /// </summary>
        InventoryJournalResult[] CommodityInventoryChangeOwnershipInCostCentre(CommodityGradeRef gradedCommodityRef, CommodityUnitOfMeasure value, CommodityInventoryOwnership sourceownedBy, CommodityInventoryOwnership destinationownedBy, CostCentreRef storeAtCostCentreRef, DateTime dateTimeStamp, DocumentRef documentId, InventoryJournalTransactionInfo inventoryJournalTransactionInfo, DateTime startDayOfValidity);

        /// <summary>
        /// Takes the source document plus a Command carrying the transaction, unlike the low-level
        /// methods, which take the parts separately.
        /// </summary>
        InventoryJournalResult[] ReceiveGradedStock(ReceptionGradingDocument document, Command transactionCommand);

        InventoryJournalResult[] TransferStock(CommodityTransferDocument document, Command transactionCommand);

        /// <summary>
        /// Returns a single result, matching the one-cost-centre shape of
        /// CommodityInventoryReleaseFromCostCentre.
        /// </summary>
        InventoryJournalResult ReleaseStock(CommodityReleaseDocument document, Command transactionCommand);

        /// <summary>
        /// Allocation and deallocation take only their document and no Command.
        /// </summary>
        InventoryJournalResult[] AllocateToWarehouseReceipt(AllocateInventoryToWarehouseReceiptDocument doc);

        InventoryJournalResult[] DeallocateFromWareHouseReceipt(DeallocateInventoryFromWareHouseReceiptDocument doc);

        /// <summary>
        /// Takes the same parameters in the same order as the deassign method below, so callers
        /// pass the ownerships in the same positions for both.
        /// </summary>
        InventoryJournalResult[] CommodityInventoryAssignToHubWarehouseReceiptAllottedStore(CommodityGradeRef gradedCommodityRef, CommodityUnitOfMeasure value, CommodityInventoryOwnership sourceownedBy, CommodityInventoryOwnership warehouseReceiptOwnership, CostCentreRef storeAtCostCentreRef, DateTime dateTimeStamp, DocumentRef documentId, InventoryJournalTransactionInfo inventoryJournalTransactionInfo, DateTime startDayOfValidity);

        /// <summary>
        /// Reverses the assignment by handing stock back: debits sourceOwnedBy and credits
        /// warehouseReceiptOwnership, so callers pass the owners in the order the stock flows.
        /// </summary>
        InventoryJournalResult[] CommodityInventoryDeassignFromHubWarehouseReceiptAllottedStore(CommodityGradeRef gradedCommodityId, CommodityUnitOfMeasure value, CommodityInventoryOwnership sourceOwnedBy, CommodityInventoryOwnership warehouseReceiptOwnership, CostCentreRef storeAtCostCentreRef, DateTime dateTimeStamp, DocumentRef documentId, InventoryJournalTransactionInfo inventoryJournalTransactionInfo, DateTime startDayOfValidity);
    }
}

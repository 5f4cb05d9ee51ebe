/*
 * Records movements of graded commodity stock between cost centres and owners, and keeps running
 * balances in step with each movement. The document-level entry points (graded receipt, transfer,
 * release, warehouse receipt allocation and deallocation) work out the target cost centres, owners
 * and validity dates, then call the primitive add, transfer, adjust, release and change-ownership
 * methods. Each primitive builds a journal with CreateInventoryJournal, posts it, and then calls
 * AdjustInventory to update the balances. Two-sided movements post the negated leg first and the
 * positive leg second. The class holds no state of its own apart from its injected services.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Repository.InventoryRepository;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Repository.Master.SettingsRepositories;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Reporting;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;

namespace Solnoto.Core.Workflow.InventoryWorkflow
{
    /// <summary>
    /// Implements ICommodityInventoryWorkflow. Every public method returns the journal results it
    /// posted, so callers can see each individual ledger line a document produced.
    /// </summary>
    public class CommodityInventoryWorkflowTrackOff : ICommodityInventoryWorkflow
    {
        /// <summary>
        /// Takes the balance updates at stack, store and hub level. It is filled from the
        /// constructor parameter named commodityInventoryRepository, not from
        /// commodityInventoryRepository1.
        /// </summary>
        private readonly ICommodityAdjustment _commodityAdjustment;
        private readonly ICommodityInventoryJournalRepository _commodityInventoryJournalRepository;
        private readonly ICostCentreService _costCentreService;
        private readonly IHubRepository _hubRepository;
        private readonly IVehicleManifestRepository _manifestRepository;
        private readonly ISettingsRepository _settingsRepository;
        private readonly ISendToReportingEngine _sendToReportingEngine;
        /// <summary>
        /// Used only to read an existing owned-stock record at a stack, so that its
        /// StartDayOfValidity can be reused for transfers and releases.
        /// </summary>
        private readonly ICommodityInventoryRepository _commodityInventoryRepository;

        /// <summary>
        /// The parameter names do not match the fields. commodityInventoryRepository is the
        /// ICommodityAdjustment and commodityInventoryRepository1 is the
        /// ICommodityInventoryRepository, so check types rather than names when wiring or
        /// reordering arguments.
        /// </summary>
        public CommodityInventoryWorkflowTrackOff(ICommodityAdjustment commodityInventoryRepository, ICommodityInventoryJournalRepository commodityInventoryJournalRepository, ICostCentreService costCentreService, IHubRepository hubRepository, ISettingsRepository settingsRepository, ISendToReportingEngine sendToReportingEngine, ICommodityInventoryRepository commodityInventoryRepository1, IVehicleManifestRepository manifestRepository)
        {
            _commodityAdjustment = commodityInventoryRepository;
            _commodityInventoryJournalRepository = commodityInventoryJournalRepository;
            _costCentreService = costCentreService;
            _settingsRepository = settingsRepository;
            _sendToReportingEngine = sendToReportingEngine;
            _commodityInventoryRepository = commodityInventoryRepository1;
            _manifestRepository = manifestRepository;
            _hubRepository = hubRepository;
        }

        /// <summary>
        /// Posts a single journal line with the value as given, then applies the same value to the
        /// balances at the target cost centre.
        /// </summary>
        public InventoryJournalResult CommodityInventoryAddToCostCentre(Domain.Master.CommodityEntities.CommodityGradeRef gradedCommodityId, CommodityUnitOfMeasure value, CommodityInventoryOwnership ownedBy, Domain.Master.CostCentreEntities.CostCentreRef storeAtCostCentreRef, DateTime dateTimeStamp, Domain.Transactional.SourcingDocumentEnitities.Value.DocumentRef documentId, InventoryJournalTransactionInfo inventoryJournalTransactionInfo, DateTime startDayOfValidity)
        {
            var journal = CreateInventoryJournal(gradedCommodityId, value, ownedBy, storeAtCostCentreRef, dateTimeStamp, documentId, inventoryJournalTransactionInfo);
            _commodityInventoryJournalRepository.Post(journal);

            // Only the date part of startDayOfValidity is passed here, unlike the other
            // primitives, which pass the value unchanged. For example, a validity moment of 14:30
            // on a day becomes midnight of that same day.
            AdjustInventory(gradedCommodityId, value, ownedBy, storeAtCostCentreRef, dateTimeStamp, startDayOfValidity.Date);

            return journal.Result;
        }



       

        /// <summary>
        /// Moves stock between two cost centres for one owner and grade as two independent legs.
        /// Each leg is posted and then adjusted before the next leg starts.
        /// </summary>
        public InventoryJournalResult[] CommodityInventoryTransferBetweenCostCentres(
      Domain.Master.CommodityEntities.CommodityGradeRef gradedCommodityRef, CommodityUnitOfMeasure value,
      CommodityInventoryOwnership ownedBy,
      Domain.Master.CostCentreEntities.CostCentreRef sourceStoredAtCostCentreId, Domain.Master.CostCentreEntities.CostCentreRef destinationStoredAtCostCentreId, DateTime dateTimeStamp, Domain.Transactional.SourcingDocumentEnitities.Value.DocumentRef documentId, InventoryJournalTransactionInfo inventoryJournalTransactionInfo,
      DateTime startDayOfValidity)
        {
            // The source leg carries value.Negate(), and the destination leg below carries value
            // unchanged.
            var journalFrom = CreateInventoryJournal(gradedCommodityRef, value.Negate(), ownedBy,
                                                     sourceStoredAtCostCentreId, dateTimeStamp, documentId,
                                                     inventoryJournalTransactionInfo);

            _commodityInventoryJournalRepository.Post(journalFrom);

            // The source balances are adjusted with the same validity date as the destination. A
            // transferred quantity therefore keeps the validity date it had at the source.
            AdjustInventory(gradedCommodityRef, value.Negate(), ownedBy, sourceStoredAtCostCentreId, dateTimeStamp, startDayOfValidity);


            var journalTo = CreateInventoryJournal(gradedCommodityRef, value, ownedBy,
                                                   destinationStoredAtCostCentreId, dateTimeStamp, documentId,
                                                   inventoryJournalTransactionInfo);

            _commodityInventoryJournalRepository.Post(journalTo);

            AdjustInventory(gradedCommodityRef, value, ownedBy, destinationStoredAtCostCentreId, dateTimeStamp, startDayOfValidity);

            // The result order is fixed: index 0 is the source leg and index 1 is the destination
            // leg.
            return new[] {journalFrom.Result, journalTo.Result};
        }

        /// <summary>
        /// The value is posted and applied exactly as given, so the caller decides whether it
        /// increases or decreases stock.
        /// </summary>
        public InventoryJournalResult CommodityInventoryAdjustInCostCentre(Domain.Master.CommodityEntities.CommodityGradeRef gradedCommodityRef, CommodityUnitOfMeasure value, CommodityInventoryOwnership ownedBy, Domain.Master.CostCentreEntities.CostCentreRef storeAtCostCentreRef, DateTime dateTimeStamp, Domain.Transactional.SourcingDocumentEnitities.Value.DocumentRef documentId, InventoryJournalTransactionInfo inventoryJournalTransactionInfo, DateTime startDayOfValidity)
        {

            var journal = CreateInventoryJournal(gradedCommodityRef, value, ownedBy, storeAtCostCentreRef, dateTimeStamp, documentId, inventoryJournalTransactionInfo);
            _commodityInventoryJournalRepository.Post(journal);

            AdjustInventory(gradedCommodityRef, value, ownedBy, storeAtCostCentreRef, dateTimeStamp, startDayOfValidity);

            return journal.Result;
        }

        /// <summary>
        /// Both the posted journal and the balance adjustment use the negated quantity. The caller
        /// passes the amount released, not a signed change.
        /// </summary>
        public InventoryJournalResult CommodityInventoryReleaseFromCostCentre(Domain.Master.CommodityEntities.CommodityGradeRef gradedCommodityRef, CommodityUnitOfMeasure value, CommodityInventoryOwnership ownedBy, Domain.Master.CostCentreEntities.CostCentreRef storeAtCostCentreRef, DateTime dateTimeStamp, Domain.Transactional.SourcingDocumentEnitities.Value.DocumentRef documentId, InventoryJournalTransactionInfo inventoryJournalTransactionInfo, DateTime startDayOfValidity)
        {
            CommodityUnitOfMeasure negatedvalue = value.Negate();
            var journal = CreateInventoryJournal(gradedCommodityRef, negatedvalue, ownedBy, storeAtCostCentreRef, dateTimeStamp, documentId, inventoryJournalTransactionInfo);
            _commodityInventoryJournalRepository.Post(journal);

            // Negates the original value again rather than reusing negatedvalue, so the journal
            // and the balances each get their own negated instance.
            AdjustInventory(gradedCommodityRef, value.Negate(), ownedBy, storeAtCostCentreRef, dateTimeStamp, startDayOfValidity);

            return journal.Result;
        }

        /// <summary>
        /// Moves stock from one owner to another inside the same cost centre. At stack and store
        /// level, and in the hub grade total, the two legs cancel out. Only the owner-specific hub
        /// balance sees a net change, which is a decrease for sourceOwnedBy and an increase for
        /// destinationOwnedBy.
        /// </summary>
        public InventoryJournalResult[] CommodityInventoryChangeOwnershipInCostCentre(Domain.Master.CommodityEntities.CommodityGradeRef gradedCommodityRef, CommodityUnitOfMeasure value, CommodityInventoryOwnership sourceOwnedBy, CommodityInventoryOwnership destinationOwnedBy, Domain.Master.CostCentreEntities.CostCentreRef storeAtCostCentreRef, DateTime dateTimeStamp, Domain.Transactional.SourcingDocumentEnitities.Value.DocumentRef documentId, InventoryJournalTransactionInfo inventoryJournalTransactionInfo, DateTime startDayOfValidity)
        {
            var journalFrom = CreateInventoryJournal(gradedCommodityRef, value.Negate(), sourceOwnedBy,
                                                     storeAtCostCentreRef, dateTimeStamp, documentId,
                                                     inventoryJournalTransactionInfo);

            _commodityInventoryJournalRepository.Post(journalFrom);

            AdjustInventory(gradedCommodityRef, value.Negate(), sourceOwnedBy, storeAtCostCentreRef, dateTimeStamp, startDayOfValidity);


            var journalTo = CreateInventoryJournal(gradedCommodityRef, value, destinationOwnedBy,
                                                   storeAtCostCentreRef, dateTimeStamp, documentId,
                                                   inventoryJournalTransactionInfo);

            _commodityInventoryJournalRepository.Post(journalTo);

            AdjustInventory(gradedCommodityRef, value, destinationOwnedBy, storeAtCostCentreRef, dateTimeStamp, startDayOfValidity);

            // As with transfers, index 0 is the decrease for the source owner and index 1 is the
            // increase for the destination owner.
            return new[] { journalFrom.Result, journalTo.Result };
        }

        /// <summary>
        /// Turns a grading document into stock additions on one stack. The stack's store is chosen
        /// by the grading outcome, and the per-owner, per-grade postings come from the document
        /// itself.
        /// </summary>
        public InventoryJournalResult[] ReceiveGradedStock(ReceptionGradingDocument document, Command transactionCommand)
        {
            // The hub reference is taken from the document's issuing cost centre, not from the
            // cost centre that generated the command. It is only used to compute the postings.
            var orginatingHubRef = _hubRepository.GetById(document.DocumentIssuerCostCentre.Id).GetMasterDataRef();

            // Looks up the manifest weight through the originating reception document's id. The
            // document's GetInventoryPostings uses it below.
            var manifestWeight = _manifestRepository.GetManifestWeightById(document.OriginatingReceptionDocument.Id);

            // Both refs start out empty. If the grading status is neither Accepted nor Rejected,
            // no branch runs and gradingStack stays in the empty state that the check below tests
            // for.
            CostCentreRef gradingStore = CostCentreRef.CreateEmpty();
            CostCentreRef gradingStack = CostCentreRef.CreateEmpty();
            var gradingStatus = document.GradeStorageStatus;

            if (gradingStatus == GradeStorageStatus.Accepted)
            {
                var costCentreRefs = _costCentreService.GetByParentReference(transactionCommand.CommandGeneratedByCostCentre);
                // First throws when the command's cost centre has no child of type
                // HubAcceptedGrade. The same holds for the Stack lookup under that store, so a
                // missing hierarchy fails before anything is posted.
                gradingStore = costCentreRefs.First(n => n.CostCentreType ==  CostCentreType.HubAcceptedGrade);
                var gradingStackLocation = _costCentreService.GetByParentReference(gradingStore);
                gradingStack = gradingStackLocation.First(n => n.CostCentreType == CostCentreType.Stack);
               
            }
            if (gradingStatus == GradeStorageStatus.Rejected)
            {
                var costCentreRefs = _costCentreService.GetByParentReference(transactionCommand.CommandGeneratedByCostCentre);
                // This mirrors the Accepted branch but picks the HubRejectedGrade store, so
                // rejected stock goes to a separate stack with its own balances.
                gradingStore = costCentreRefs.First(n => n.CostCentreType == CostCentreType.HubRejectedGrade);
                var gradingStackLocation = _costCentreService.GetByParentReference(gradingStore);
                gradingStack = gradingStackLocation.First(n => n.CostCentreType == CostCentreType.Stack);

            }

            // Throws before any posting when no stack was chosen. In that case no journal lines
            // are written for the document.
            if (gradingStack.Equals(CostCentreRef.CreateEmpty()))
            {
                throw new Exception("Unable to determine stack from grading status");
            }


            // ToArray evaluates all postings before the first journal is posted.
            var inventoryPostings = document.GetInventoryPostings(orginatingHubRef, _settingsRepository, manifestWeight).ToArray();

            List<InventoryJournalResult> results = new List<InventoryJournalResult>();
            // Each posting becomes one add on the same stack. A failure part way through leaves
            // the earlier postings already journaled and applied.
            foreach (ReceptionGradingDocument.InventoryPosting inventoryPosting in inventoryPostings)
            {
                // Builds a new transaction info for each posting, all from the same command and
                // labelled "ReceiveGradedStock".
                var transactionInfo = new InventoryJournalTransactionInfo(transactionCommand, "ReceiveGradedStock");


                // Every posting in the loop is stamped with the current UTC time at the moment it
                // is posted. The posting's StartValidityDate is cut to its date part inside
                // CommodityInventoryAddToCostCentre.
                var result = CommodityInventoryAddToCostCentre(inventoryPosting.CommodityGrade, inventoryPosting.Weight, inventoryPosting.OwnedBy, gradingStack,

                                    DateTime.UtcNow,
                    document.GetDocumentRef(), transactionInfo, inventoryPosting.StartValidityDate);
                results.Add(result);

            }
            return results.ToArray();
        }

        public InventoryJournalResult[] TransferStock(CommodityTransferDocument document, Command transactionCommand)
        {
            var transactionInfo = new InventoryJournalTransactionInfo(transactionCommand, "TransferStock");


            // Reads the owner's current record for this grade at the source stack. Its
            // StartDayOfValidity is carried over to both legs, so the record must exist for the
            // transfer to proceed.
            var ownership = _commodityInventoryRepository.GetOwnedGradedCommodityForStack(document.SourceCostCentre, document.CommodityGrade, document.CommodityOwner);
            // Returns the source and destination results in that order, straight from the transfer
            // primitive.
            var results = CommodityInventoryTransferBetweenCostCentres(document.CommodityGrade, document.TransferWeight,
                                                                document.CommodityOwner, document.SourceCostCentre,
                                                                document.DestinationCostCentre, DateTime.UtcNow,
                                                                document.GetDocumentRef(), transactionInfo, ownership.StartDayOfValidity);

            return results;

        }

        public InventoryJournalResult ReleaseStock(CommodityReleaseDocument document, Command transactionCommand)
        {
            var transactionInfo = new InventoryJournalTransactionInfo(transactionCommand, "ReleaseStock");


            // As with transfers, the validity date comes from the owner's existing record at the
            // source cost centre, and the release reduces balances against that date.
            var ownership = _commodityInventoryRepository.GetOwnedGradedCommodityForStack(document.SourceCostCentre, document.CommodityGrade, document.CommodityOwner);

            // The release weight is passed unsigned, and CommodityInventoryReleaseFromCostCentre
            // negates it.
            var result = CommodityInventoryReleaseFromCostCentre(document.CommodityGrade, document.ReleaseWeight,
                document.CommodityOwner, document.SourceCostCentre, DateTime.UtcNow,
                document.GetDocumentRef(), transactionInfo, ownership.StartDayOfValidity);


            return result;
        }

        /// <summary>
        /// Reassigns stock, store by store, from its original owner to the warehouse receipt's
        /// ownership without moving it. Each store entry yields two results, so N store amounts
        /// return 2N results in store order. An empty AmountPerStore returns an empty array.
        /// </summary>
        public InventoryJournalResult[] AllocateToWarehouseReceipt(AllocateInventoryToWarehouseReceiptDocument doc)
        {
            // Only the first command in the generated envelope is used as the transaction source
            // for every journal line of this document.
            var command = doc.GenerateCommandEnvelope().Commands.First();
            var transactionInfo = new InventoryJournalTransactionInfo(command, "AllocatedToWarehouseReceipt");

            var gradedCommodityRef = doc.CommodityGrade;
            CommodityInventoryOwnership originalOwner = doc.OriginalInventoryOwnership;
            CommodityInventoryOwnership warehouseReceiptOwner = doc.AssignedToWarehouseReceiptOwnership;
            var warehousereceiptController = new List<InventoryJournalResult>();

            foreach (var amountPerStore in doc.AmountPerStore)
            {
                var value = amountPerStore.StoreAmount;
                var storeAtCostCentreRef = amountPerStore.Store;

                // Each store uses its own amount and its own StartDayOfValidity, so stores with
                // different validity dates are adjusted separately.
                var results = CommodityInventoryAssignToHubWarehouseReceiptAllottedStore(gradedCommodityRef, value,
                                                                                         originalOwner,
                                                                                         warehouseReceiptOwner,
                                                                                         storeAtCostCentreRef,
                                                                                         DateTime.UtcNow,
                                                                                         doc.GetDocumentRef(), transactionInfo, amountPerStore.StartDayOfValidity);
                warehousereceiptController.AddRange(results);
            }


            return warehousereceiptController.ToArray();

        }

        /// <summary>
        /// The reverse of AllocateToWarehouseReceipt. It returns stock at each store from the
        /// warehouse receipt ownership to the original owner, again with two results per store.
        /// </summary>
        public InventoryJournalResult[] DeallocateFromWareHouseReceipt(DeallocateInventoryFromWareHouseReceiptDocument doc)
        {
            var command = doc.GenerateCommandEnvelope().Commands.First();
            var transactionInfo = new InventoryJournalTransactionInfo(command, "DeallocateFromWarehouseReceipt");

            var gradedCommodityRef = doc.CommodityGrade;
            CommodityInventoryOwnership originalOwner = doc.OriginalInventoryOwnership;
            CommodityInventoryOwnership warehouseReceiptOwner = doc.AssignedToWarehouseReceiptOwnership;


            var warehousereceiptController = new List<InventoryJournalResult>();

            foreach (var amountPerStore in doc.AmountPerStore)
            {
                var value = amountPerStore.StoreAmount;
                var storeAtCostCentreRef = amountPerStore.Store;

                // The owners are passed in swapped order. warehouseReceiptOwner fills the
                // sourceOwnedBy parameter and so is decreased, while originalOwner is increased.
                var results = CommodityInventoryDeassignFromHubWarehouseReceiptAllottedStore(gradedCommodityRef, value,
                                                                                  warehouseReceiptOwner, originalOwner,

                                                                                  storeAtCostCentreRef,
                                                                                  DateTime.UtcNow,
                                                                                  doc.GetDocumentRef(), transactionInfo, amountPerStore.StartDayOfValidity);
                warehousereceiptController.AddRange(results);
            }


            return warehousereceiptController.ToArray();
        }

        /// <summary>
        /// Thin wrapper over CommodityInventoryChangeOwnershipInCostCentre. sourceownedBy is
        /// decreased and warehouseReceiptOwnership is increased.
        /// </summary>
        public InventoryJournalResult[] CommodityInventoryAssignToHubWarehouseReceiptAllottedStore(
    Domain.Master.CommodityEntities.CommodityGradeRef gradedCommodityRef, CommodityUnitOfMeasure value,
    CommodityInventoryOwnership sourceownedBy, CommodityInventoryOwnership warehouseReceiptOwnership,
    Domain.Master.CostCentreEntities.CostCentreRef storeAtCostCentreRef, DateTime dateTimeStamp,
    Domain.Transactional.SourcingDocumentEnitities.Value.DocumentRef documentId, InventoryJournalTransactionInfo inventoryJournalTransactionInfo,
    DateTime startDayOfValidity)
        {
            var results = CommodityInventoryChangeOwnershipInCostCentre(gradedCommodityRef, value, sourceownedBy, warehouseReceiptOwnership, storeAtCostCentreRef,
                                                        dateTimeStamp, documentId, inventoryJournalTransactionInfo, startDayOfValidity);

            return results;
        }


        /// <summary>
        /// Also a straight pass-through to the ownership change. Despite its parameter names, the
        /// direction comes entirely from argument order: the owner given as sourceOwnedBy loses the
        /// quantity. The deallocation path puts the warehouse receipt owner there.
        /// </summary>
        public InventoryJournalResult[] CommodityInventoryDeassignFromHubWarehouseReceiptAllottedStore(
                  Domain.Master.CommodityEntities.CommodityGradeRef gradedCommodityId, CommodityUnitOfMeasure value,
                  CommodityInventoryOwnership sourceOwnedBy, CommodityInventoryOwnership warehouseReceiptOwnership,
                  Domain.Master.CostCentreEntities.CostCentreRef storeAtCostCentreRef, DateTime dateTimeStamp,
                   Domain.Transactional.SourcingDocumentEnitities.Value.DocumentRef documentId, InventoryJournalTransactionInfo inventoryJournalTransactionInfo,  DateTime startDayOfValidity)
        {
            var results = CommodityInventoryChangeOwnershipInCostCentre(gradedCommodityId, value, sourceOwnedBy, warehouseReceiptOwnership, storeAtCostCentreRef,
                                                        dateTimeStamp, documentId, inventoryJournalTransactionInfo, startDayOfValidity);

            return results;

        }

        #region Private methods
        /// <summary>
        /// Applies one signed change to the balance hierarchy. The grade total for the given cost
        /// centre is adjusted whatever its type. Only when that cost centre is a Stack does the
        /// change also reach its parent store, the store's parent hub, the hub's per-owner balance
        /// and the reporting engine.
        /// </summary>
        private void AdjustInventory(Domain.Master.CommodityEntities.CommodityGradeRef gradedCommodityRef, CommodityUnitOfMeasure value, CommodityInventoryOwnership ownedBy, Domain.Master.CostCentreEntities.CostCentreRef storeAtCostCentreRef, DateTime dateTimeStamp, DateTime startDayOfValidity)
        {
            //Adjust Graded Commodity For Stack
            _commodityAdjustment.AdjustGradedCommodityForStack(storeAtCostCentreRef, gradedCommodityRef, value, startDayOfValidity);

            //Adjust Graded Commodity For Store
            if (storeAtCostCentreRef.CostCentreType == CostCentreType.Stack)
            {
                // Loads the full stack record to reach its parent. This assumes that a Stack-typed
                // cost centre has a ParentCostCentre, because its Id is read without a check.
                var stackCostCentre = _costCentreService.LookupCostCentre(storeAtCostCentreRef.Id);

                // A null lookup result stops the roll-up here, leaving only the stack balance
                // changed.
                var parentStore = _costCentreService.LookupCostCentre(stackCostCentre.ParentCostCentre.Id);

                if (parentStore != null)
                {
                    // The store is adjusted through its master-data ref rather than the loaded
                    // entity.
                    var storeRef = parentStore.GetMasterDataRef();
                    _commodityAdjustment.AdjustGradedCommodityForStore(storeRef, gradedCommodityRef, value, startDayOfValidity);


                    //Adjust Owned Graded Commodity For Hub

                    if (parentStore.ParentCostCentre != null)
                    {
                        // The hub is the store's parent. Without a parent, the store is adjusted
                        // but the hub balances and the reporting engine are not.
                        var hubRef = parentStore.ParentCostCentre;

                        _commodityAdjustment.AdjustGradedCommodityForHub(hubRef, gradedCommodityRef, value, startDayOfValidity);
                        // Ownership is tracked only at hub level. The stack, store and hub grade
                        // totals are adjusted without ownedBy, which is why ownership changes net
                        // to zero everywhere except here.
                        _commodityAdjustment.AdjustOwnedGradedCommodityForHub(hubRef, gradedCommodityRef, ownedBy, value, startDayOfValidity);
                        // Reporting is sent only when the full stack, store and hub chain was
                        // resolved, and it receives all three levels together with owner and
                        // grade.
                        _sendToReportingEngine.AdjustInventory(storeAtCostCentreRef, storeRef, hubRef, gradedCommodityRef, ownedBy, value);

                    }
                }
            }
        }

        /// <summary>
        /// Only builds the journal; callers post it. Each call gets a fresh Guid, so the two legs
        /// of a transfer or ownership change are separate journals that share the same document id
        /// and transaction info.
        /// </summary>
        private static CostCentreCommodityInventoryJournal CreateInventoryJournal(Domain.Master.CommodityEntities.CommodityGradeRef gradedCommodityRef, CommodityUnitOfMeasure value, CommodityInventoryOwnership ownedBy, Domain.Master.CostCentreEntities.CostCentreRef storeAtCostCentreRef, DateTime dateTimeStamp, Domain.Transactional.SourcingDocumentEnitities.Value.DocumentRef documentId, InventoryJournalTransactionInfo transactionInfo)
        {
            var journal = new CostCentreCommodityInventoryJournal()
            {
                Id = Guid.NewGuid(),
                CommodityGradeRef = gradedCommodityRef,
                Value = value,
                OwnedBy = ownedBy,
                StoredAtCostCentreRef = storeAtCostCentreRef,
                DateTimeStamp = dateTimeStamp,
                DocumentId = documentId,
                TransactionInfo = transactionInfo
            };
            return journal;
        }

        #endregion

    }

}

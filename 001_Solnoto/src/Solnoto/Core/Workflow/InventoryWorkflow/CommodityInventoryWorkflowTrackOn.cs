/*
 * Records commodity inventory movements by posting journal entries and then updating running
 * balances for stacks, stores and hubs. Each primitive operation builds a
 * CostCentreCommodityInventoryJournal, posts it through the journal repository, and then calls
 * AdjustInventory with the same signed value. AdjustInventory moves up from a stack to its parent
 * store and that store's parent hub. The document-driven methods turn receiving, transfer, release
 * and warehouse-receipt (de)allocation documents into these primitives, stamping each with
 * DateTime.UtcNow and a labelled InventoryJournalTransactionInfo. Two-sided movements always post
 * the negated source side before the positive destination side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
using Solnoto.Core.Repository;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Repository.Master.SettingsRepositories;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Reporting;
using Solnoto.Core.Repository.InventoryRepository;

namespace Solnoto.Core.Workflow.InventoryWorkflow
{
    /// <summary>
    /// Every public entry point here funnels into the posting and AdjustInventory pair. For any one
    /// movement, the journal is posted before the balances change.
    /// </summary>
    public class CommodityInventoryWorkflowTrackOn : ICommodityInventoryWorkflow
    {
        /// <summary>
        /// Receives every balance change at stack, store and hub level. It is filled from the
        /// constructor's first parameter, which is typed ICommodityAdjustment.
        /// </summary>
        private readonly ICommodityAdjustment _commodityAdjustment;
        private readonly ICommodityInventoryJournalRepository _commodityInventoryJournalRepository;
        /// <summary>
        /// Used in two ways: ReceiveGradedStock uses it to find child cost centres by parent, and
        /// AdjustInventory uses it to climb from a stack to its store.
        /// </summary>
        private readonly ICostCentreService _costCentreService;
        /// <summary>
        /// Used only by ReceiveGradedStock, to turn the document issuer's cost centre into the hub
        /// reference handed to the posting generator.
        /// </summary>
        private readonly IHubRepository _hubRepository;
        /// <summary>
        /// Supplies the manifest weight of the originating reception document when graded stock is
        /// received.
        /// </summary>
        private readonly IVehicleManifestRepository _manifestRepository;
        /// <summary>
        /// Passed unchanged into ReceptionGradingDocument.GetInventoryPostings.
        /// </summary>
        private readonly ISettingsRepository _settingsRepository;
        /// <summary>
        /// Notified only for stack movements whose store has a parent hub.
        /// </summary>
        private readonly ISendToReportingEngine _sendToReportingEngine;
        /// <summary>
        /// Read by TransferStock and ReleaseStock to fetch the source stack's owned inventory, so
        /// they can reuse its StartDayOfValidity.
        /// </summary>
        private readonly ICommodityInventoryRepository _commodityInventoryRepository;
        
        /// <summary>
        /// Only stores dependencies. The ICommodityAdjustment arrives as
        /// commodityInventoryRepository, and the ICommodityInventoryRepository arrives as
        /// commodityInventoryRepository1.
        /// </summary>
        public CommodityInventoryWorkflowTrackOn(ICommodityAdjustment commodityInventoryRepository, 
            ICommodityInventoryJournalRepository commodityInventoryJournalRepository, ICostCentreService costCentreService, 
            IHubRepository hubRepository, ISettingsRepository settingsRepository, ISendToReportingEngine sendToReportingEngine,
            ICommodityInventoryRepository commodityInventoryRepository1, IVehicleManifestRepository manifestRepository)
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
        /// Books an inflow of value at one cost centre for one grade and owner, and returns the
        /// posted journal's Result. The value is used with the sign the caller gives it.
        /// </summary>
        public InventoryJournalResult CommodityInventoryAddToCostCentre(CommodityGradeRef gradedCommodityId,
                                                           CommodityUnitOfMeasure value,
                                                           CommodityInventoryOwnership ownedBy,
                                                           CostCentreRef storeAtCostCentreRef,
                                                           DateTime dateTimeStamp,
                                                           DocumentRef documentId,
                                                           InventoryJournalTransactionInfo inventoryJournalTransactionInfo,
                                                           DateTime startDayOfValidity
            )
        {
            var journal = CreateInventoryJournal(gradedCommodityId, value, ownedBy, storeAtCostCentreRef, dateTimeStamp, documentId, inventoryJournalTransactionInfo);
            _commodityInventoryJournalRepository.Post(journal);
            // If the cost centre is a stack, the same value also rolls up into its store and hub
            // totals.
            AdjustInventory(gradedCommodityId, value, ownedBy, storeAtCostCentreRef, dateTimeStamp, startDayOfValidity);
            return journal.Result;
        }

        /// <summary>
        /// Moves value between two cost centres with a pair of postings that share the document,
        /// timestamp, transaction info and validity date. For example, moving 500 from stack A to
        /// stack B posts -500 at A, adjusts A's balances by -500, then posts +500 at B and adjusts
        /// B's by +500. If both stacks sit under the same store, the store and hub totals net to
        /// zero once both calls finish. The returned array is ordered as source, then destination.
        /// </summary>
        public InventoryJournalResult[] CommodityInventoryTransferBetweenCostCentres(
                                                        CommodityGradeRef gradedCommodityRef,
                                                        CommodityUnitOfMeasure value,
                                                        CommodityInventoryOwnership ownedBy,
                                                        CostCentreRef sourceStoredAtCostCentreId,
                                                        CostCentreRef destinationStoredAtCostCentreId,
                                                        DateTime dateTimeStamp,
                                                        DocumentRef documentId,
                                                        InventoryJournalTransactionInfo inventoryJournalTransactionInfo,
                                                        DateTime startDayOfValidity
            )
        {
            // The source side runs first and uses the negated value, so its journal and balances
            // both fall.
            var source = CreateInventoryJournal(gradedCommodityRef, value.Negate(), ownedBy, sourceStoredAtCostCentreId, dateTimeStamp, documentId, inventoryJournalTransactionInfo);
            _commodityInventoryJournalRepository.Post(source);
            AdjustInventory(gradedCommodityRef, value.Negate(), ownedBy, sourceStoredAtCostCentreId, dateTimeStamp, startDayOfValidity);

            // The destination side uses the caller's positive value.
            var destination = CreateInventoryJournal(gradedCommodityRef, value, ownedBy, destinationStoredAtCostCentreId, dateTimeStamp, documentId, inventoryJournalTransactionInfo);
            _commodityInventoryJournalRepository.Post(destination);
            AdjustInventory(gradedCommodityRef, value, ownedBy, destinationStoredAtCostCentreId, dateTimeStamp, startDayOfValidity);

            return new[] { source.Result, destination.Result };
        }

        /// <summary>
        /// Follows the same path as CommodityInventoryAddToCostCentre. The caller's sign decides
        /// the direction, so passing -50 reduces the graded and owned balances by 50 at every level
        /// that AdjustInventory reaches.
        /// </summary>
        public InventoryJournalResult CommodityInventoryAdjustInCostCentre(
                                            CommodityGradeRef gradedCommodityRef,
                                            CommodityUnitOfMeasure value,
                                            CommodityInventoryOwnership ownedBy,
                                            CostCentreRef storeAtCostCentreRef,
                                            DateTime dateTimeStamp,
                                            DocumentRef documentId,
                                            InventoryJournalTransactionInfo inventoryJournalTransactionInfo,
                                            DateTime startDayOfValidity
            )
        {
            var journal = CreateInventoryJournal(gradedCommodityRef, value, ownedBy, storeAtCostCentreRef, dateTimeStamp, documentId, inventoryJournalTransactionInfo);
            _commodityInventoryJournalRepository.Post(journal);
            AdjustInventory(gradedCommodityRef, value, ownedBy, storeAtCostCentreRef, dateTimeStamp, startDayOfValidity);
            return journal.Result;
        }

        /// <summary>
        /// Removes value from a cost centre. The caller passes a positive quantity: releasing 200
        /// posts a -200 journal and lowers the balances by 200.
        /// </summary>
        public InventoryJournalResult CommodityInventoryReleaseFromCostCentre(
                                            CommodityGradeRef gradedCommodityRef,
                                            CommodityUnitOfMeasure value,
                                            CommodityInventoryOwnership ownedBy,
                                            CostCentreRef storeAtCostCentreRef,
                                            DateTime dateTimeStamp,
                                            DocumentRef documentId,
                                            InventoryJournalTransactionInfo inventoryJournalTransactionInfo,
                                            DateTime startDayOfValidity
            )
        {
            // The value is negated twice, once here for the journal and again for AdjustInventory.
            // Both negations give the same figure, so the journal and the balances agree.
            var negatedvalue = value.Negate();
            var journal = CreateInventoryJournal(gradedCommodityRef, negatedvalue, ownedBy, storeAtCostCentreRef, dateTimeStamp, documentId, inventoryJournalTransactionInfo);
            _commodityInventoryJournalRepository.Post(journal);
            AdjustInventory(gradedCommodityRef, value.Negate(), ownedBy, storeAtCostCentreRef, dateTimeStamp, startDayOfValidity);
            return journal.Result;
        }

        /// <summary>
        /// Moves value between two owners at one cost centre. The cost centre's graded total drops
        /// and then returns to where it was, while the owned totals shift. For example, moving 300
        /// from owner X to owner Y at stack S posts -300 for X and then +300 for Y. The returned
        /// array is ordered as source owner, then destination owner.
        /// </summary>
        public InventoryJournalResult[] CommodityInventoryChangeOwnershipInCostCentre(
                                                CommodityGradeRef gradedCommodityRef,
                                                CommodityUnitOfMeasure value,
                                                CommodityInventoryOwnership sourceOwnedBy,
                                                CommodityInventoryOwnership destinationOwnedBy,
                                                CostCentreRef storeAtCostCentreRef,
                                                DateTime dateTimeStamp,
                                                DocumentRef documentId,
                                                InventoryJournalTransactionInfo inventoryJournalTransactionInfo,
                                                DateTime startDayOfValidity
            )
        {
            var source = CreateInventoryJournal(gradedCommodityRef, value.Negate(), sourceOwnedBy, storeAtCostCentreRef, dateTimeStamp, documentId, inventoryJournalTransactionInfo);
            _commodityInventoryJournalRepository.Post(source);
            AdjustInventory(gradedCommodityRef, value.Negate(), sourceOwnedBy, storeAtCostCentreRef, dateTimeStamp, startDayOfValidity);
            
            var destination = CreateInventoryJournal(gradedCommodityRef, value, destinationOwnedBy, storeAtCostCentreRef, dateTimeStamp, documentId, inventoryJournalTransactionInfo);
            _commodityInventoryJournalRepository.Post(destination);
            AdjustInventory(gradedCommodityRef, value, destinationOwnedBy, storeAtCostCentreRef, dateTimeStamp, startDayOfValidity);

            return new[] { source.Result, destination.Result };
        }

        /// <summary>
        /// Puts every posting from a grading document onto one stack. The stack is the first Stack
        /// child of the accepted-grade or rejected-grade store under the cost centre that generated
        /// the command. Any other GradeStorageStatus leaves the stack empty and raises an
        /// exception. First() throws if no matching store or stack exists.
        /// </summary>
        public InventoryJournalResult[] ReceiveGradedStock( ReceptionGradingDocument document, Command transactionCommand)
        {
            // The hub reference comes from the document issuer's cost centre, not from the
            // command's cost centre used below.
            var hubRef =
                _hubRepository.GetById(document.DocumentIssuerCostCentre.Id, false).GetMasterDataRef();

            // Both references start empty so that the check after the branches can tell whether a
            // status matched.
            CostCentreRef acceptOrRejectCostCentre = CostCentreRef.CreateEmpty();
            CostCentreRef stackСostCentreRef = CostCentreRef.CreateEmpty();

            // The accepted and rejected branches differ only in the store type they look for,
            // HubAcceptedGrade or HubRejectedGrade.
            if (document.GradeStorageStatus == GradeStorageStatus.Accepted)
            {
                var stores = _costCentreService.GetByParentReference(transactionCommand.CommandGeneratedByCostCentre);
                acceptOrRejectCostCentre = stores.First(n => n.CostCentreType == CostCentreType.HubAcceptedGrade);
                var stacks = _costCentreService.GetByParentReference(acceptOrRejectCostCentre);
                stackСostCentreRef = stacks.First(n => n.CostCentreType == CostCentreType.Stack);
            }
            else
                if (document.GradeStorageStatus == GradeStorageStatus.Rejected)
                {
                    var stores = _costCentreService.GetByParentReference(transactionCommand.CommandGeneratedByCostCentre);
                    acceptOrRejectCostCentre = stores.First(n => n.CostCentreType == CostCentreType.HubRejectedGrade);
                    var stacks = _costCentreService.GetByParentReference(acceptOrRejectCostCentre);
                    stackСostCentreRef = stacks.First(n => n.CostCentreType == CostCentreType.Stack);
                }
            // Compares against a freshly created empty reference, which relies on
            // CostCentreRef.Equals comparing by value.
            if(stackСostCentreRef.Equals(CostCentreRef.CreateEmpty()))
            {
                throw new Exception("Unable to determine stack from grading status");
            }

            // The manifest weight is looked up through the originating reception document's id and
            // then passed into posting generation with the hub and settings.
            decimal manifestWeight = _manifestRepository.GetManifestWeightById(document.OriginatingReceptionDocument.Id);
            // ToArray materialises the postings once, before any journal is written.
            var postings = document.GetInventoryPostings(hubRef, _settingsRepository, manifestWeight).ToArray();

            var result = new List<InventoryJournalResult>();
            // Each posting keeps its own grade, weight, owner and start-of-validity date but lands
            // on the same stack. If there are no postings, an empty array is returned.
            foreach (var inventoryPosting in postings)
            {
                // A new transaction info is built for each posting, always from the same command
                // and the ReceiveGradedStock label.
                var transactionInfo = new InventoryJournalTransactionInfo(transactionCommand, "ReceiveGradedStock");
                var res = CommodityInventoryAddToCostCentre(inventoryPosting.CommodityGrade, inventoryPosting.Weight,
                                                   inventoryPosting.OwnedBy, stackСostCentreRef, DateTime.UtcNow,
                                                   document.GetDocumentRef(), transactionInfo, inventoryPosting.StartValidityDate);
                result.Add(res);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Transfers the document's weight, grade and owner from the source cost centre to the
        /// destination cost centre, and returns the source result followed by the destination
        /// result.
        /// </summary>
        public InventoryJournalResult[] TransferStock(CommodityTransferDocument document, Command transactionCommand)
        {
            var info = new InventoryJournalTransactionInfo(transactionCommand, "TransferStock");


            // The validity date is read before the transfer changes any balances, and it is
            // applied to both sides, so the destination inherits the source stack's
            // StartDayOfValidity.
            var sourceStackWithOwnershipInventory = _commodityInventoryRepository.GetOwnedGradedCommodityForStack(document.SourceCostCentre, document.CommodityGrade, document.CommodityOwner);
            InventoryJournalResult[] transfer = CommodityInventoryTransferBetweenCostCentres(
                                            document.CommodityGrade,
                                            document.TransferWeight,
                                            document.CommodityOwner,
                                            document.SourceCostCentre,
                                            document.DestinationCostCentre,
                                            DateTime.UtcNow,
                                            document.GetDocumentRef(),
                                            info, sourceStackWithOwnershipInventory.StartDayOfValidity);
            return transfer;
        }

        /// <summary>
        /// Releases the document's weight from the source cost centre, dated with the owned
        /// inventory's existing StartDayOfValidity, and returns one journal result.
        /// </summary>
        public InventoryJournalResult ReleaseStock(CommodityReleaseDocument document, Command transactionCommand)
        {
            var info = new InventoryJournalTransactionInfo(transactionCommand, "ReleaseStock");
            var sourceStackWithOwnershipInventory = _commodityInventoryRepository.GetOwnedGradedCommodityForStack(document.SourceCostCentre, document.CommodityGrade, document.CommodityOwner);
            var stockLeftStore = CommodityInventoryReleaseFromCostCentre(
                                            document.CommodityGrade,
                                            document.ReleaseWeight,
                                            document.CommodityOwner,
                                            document.SourceCostCentre,
                                            DateTime.UtcNow,
                                            document.GetDocumentRef(),
                                            info, sourceStackWithOwnershipInventory.StartDayOfValidity);

            return stockLeftStore;
        }

        /// <summary>
        /// For each store in the document, moves the store's amount from the original ownership to
        /// the warehouse-receipt ownership. Each store adds two results, source then destination,
        /// so a document with two stores returns four results in store order.
        /// </summary>
        public InventoryJournalResult[] AllocateToWarehouseReceipt(AllocateInventoryToWarehouseReceiptDocument doc)
        {
            // Builds a command envelope from the document itself and uses its first command as the
            // transaction source.
            var dom = doc.GenerateCommandEnvelope().Commands.First();
            var info = new InventoryJournalTransactionInfo(dom, "AllocatedToWarehouseReceipt");
            var commodityGrade = doc.CommodityGrade;
            CommodityInventoryOwnership originalInventoryOwnership = doc.OriginalInventoryOwnership;
            CommodityInventoryOwnership allocatedTo = doc.AssignedToWarehouseReceiptOwnership;
            List<InventoryJournalResult> results = new List<InventoryJournalResult>();
            foreach (var storeAmount in doc.AmountPerStore)
            {
                var amount = storeAmount.StoreAmount;
                var store = storeAmount.Store;


                var result = CommodityInventoryAssignToHubWarehouseReceiptAllottedStore(commodityGrade,
                                                                                        amount,
                                                                                        originalInventoryOwnership,
                                                                                        allocatedTo,
                                                                                        store,
                                                                                        DateTime.UtcNow,
                                                                                        doc.GetDocumentRef(), info, storeAmount.StartDayOfValidity
                                                                                        );
                results.AddRange(result);
            }

            return results.ToArray();
            
        }
        /// <summary>
        /// Undoes an allocation store by store. It passes the warehouse-receipt ownership as the
        /// source and the original ownership as the destination, which reverses the direction used
        /// when allocating.
        /// </summary>
        public InventoryJournalResult[] DeallocateFromWareHouseReceipt(DeallocateInventoryFromWareHouseReceiptDocument doc)
        {
            var dom = doc.GenerateCommandEnvelope().Commands.First();
            var info = new InventoryJournalTransactionInfo(dom, "DeallocateFromWarehouseReceipt");
            var commodityGrade = doc.CommodityGrade;
            CommodityInventoryOwnership originalInventoryOwnership = doc.OriginalInventoryOwnership;
            CommodityInventoryOwnership allocatedTo = doc.AssignedToWarehouseReceiptOwnership;
            List<InventoryJournalResult> results = new List<InventoryJournalResult>();
            foreach (var storeAmount in doc.AmountPerStore)
            {
                var amount = storeAmount.StoreAmount;
                var store = storeAmount.Store;


                // The argument order here, allocatedTo before originalInventoryOwnership, is what
                // makes this a deallocation. The callee does not tell the two directions apart.
                var result = CommodityInventoryDeassignFromHubWarehouseReceiptAllottedStore(commodityGrade,
                                                                                        amount,
                                                                                        allocatedTo,
                                                                                        originalInventoryOwnership,
                                                                                        store,
                                                                                        DateTime.UtcNow,
                                                                                        doc.GetDocumentRef(), info, storeAmount.StartDayOfValidity
                                                                                        );
                results.AddRange(result);
            }

            return results.ToArray();
            
        }
        /// <summary>
        /// Delegates to the ownership change, moving value from sourceOwnedBy to
        /// warehouseReceiptOwnership, and returns its two results.
        /// </summary>
        public InventoryJournalResult[] CommodityInventoryAssignToHubWarehouseReceiptAllottedStore(
                                           CommodityGradeRef gradedCommodityId,
                                           CommodityUnitOfMeasure value,
                                           CommodityInventoryOwnership sourceOwnedBy,
                                           CommodityInventoryOwnership warehouseReceiptOwnership,
                                           CostCentreRef storeAtCostCentreRef,
                                           DateTime dateTimeStamp,
                                           DocumentRef documentId,
                                           InventoryJournalTransactionInfo inventoryJournalTransactionInfo,
                                           DateTime startDayOfValidity
            )
        {
            var changeOwnershipInCostCentre = CommodityInventoryChangeOwnershipInCostCentre(gradedCommodityId,
                                              value, sourceOwnedBy, warehouseReceiptOwnership, storeAtCostCentreRef,
                                              dateTimeStamp, documentId, inventoryJournalTransactionInfo, startDayOfValidity); 


            return changeOwnershipInCostCentre;
        }

        /// <summary>
        /// Has the same body as the assign method. The direction depends only on which ownership
        /// the caller passes first, and that one becomes the negated side.
        /// </summary>
        public InventoryJournalResult[] CommodityInventoryDeassignFromHubWarehouseReceiptAllottedStore(
                                   CommodityGradeRef gradedCommodityId,
                                   CommodityUnitOfMeasure value,
                                   CommodityInventoryOwnership sourceOwnedBy,
                                   CommodityInventoryOwnership warehouseReceiptOwnership,
                                   CostCentreRef storeAtCostCentreRef,
                                   DateTime dateTimeStamp,
                                   DocumentRef documentId,
                                   InventoryJournalTransactionInfo inventoryJournalTransactionInfo,
                                   DateTime startDayOfValidity
            )
        {
            var changeOwnershipInCostCentre = CommodityInventoryChangeOwnershipInCostCentre(gradedCommodityId,
                                              value, sourceOwnedBy, warehouseReceiptOwnership, storeAtCostCentreRef,
                                              dateTimeStamp, documentId, inventoryJournalTransactionInfo, startDayOfValidity);
            return changeOwnershipInCostCentre;
        }

        /// <summary>
        /// Applies one signed value to the graded and owned balances of the given cost centre. For
        /// a stack it also applies the value to the stack's parent store and that store's parent
        /// hub. Cost centres that are not stacks get only their own two adjustments and send
        /// nothing to reporting.
        /// </summary>
        private void AdjustInventory(
            CommodityGradeRef gradedCommodityRef,
            CommodityUnitOfMeasure value,
            CommodityInventoryOwnership ownedBy,
            CostCentreRef storeAtCostCentreRef,
            DateTime dateTimeStamp,
            DateTime startDayOfValidity
            )
        {

            // The stack-level graded and owned adjustments always run, whatever the cost centre
            // type.
            _commodityAdjustment.AdjustGradedCommodityForStack(storeAtCostCentreRef, gradedCommodityRef, value, startDayOfValidity);
            _commodityAdjustment.AdjustOwnedGradedCommodityForStack(storeAtCostCentreRef, gradedCommodityRef, ownedBy, value, startDayOfValidity);
            

            // The decision uses the type carried on the reference, not a looked-up entity.
            if (storeAtCostCentreRef.CostCentreType == CostCentreType.Stack)
            {
                // Climbs from the stack to its parent store by looking up the stack's
                // ParentCostCentre id.
                var stack = _costCentreService.LookupCostCentre(storeAtCostCentreRef.Id);
                var store = _costCentreService.LookupCostCentre(stack.ParentCostCentre.Id);
                // If no store is found, only the stack-level balances change.
                if (store != null)
                {
                    var storeRef = store.GetMasterDataRef();
                    _commodityAdjustment.AdjustGradedCommodityForStore(storeRef, gradedCommodityRef, value, startDayOfValidity);
                    _commodityAdjustment.AdjustOwnedGradedCommodityForStore(storeRef, gradedCommodityRef, ownedBy, value, startDayOfValidity);
                    if (store.ParentCostCentre != null)
                    {
                        // The hub reference is taken directly from the store's ParentCostCentre,
                        // with no further lookup.
                        var hubRef = store.ParentCostCentre;
                        _commodityAdjustment.AdjustGradedCommodityForHub(hubRef, gradedCommodityRef, value, startDayOfValidity);
                        _commodityAdjustment.AdjustOwnedGradedCommodityForHub(hubRef, gradedCommodityRef, ownedBy, value, startDayOfValidity);
                        // Reporting receives the stack, store and hub references together with the
                        // same signed value, so reporting is updated only when the hierarchy is
                        // complete.
                        _sendToReportingEngine.AdjustInventory(storeAtCostCentreRef, storeRef, hubRef, gradedCommodityRef, ownedBy, value);
                    }
                }
            }
        }



        /// <summary>
        /// Builds an unsaved journal object. Each call generates a new Guid, so the two sides of a
        /// transfer or ownership change get different ids while sharing the same DocumentId and
        /// TransactionInfo.
        /// </summary>
        private static CostCentreCommodityInventoryJournal CreateInventoryJournal(CommodityGradeRef gradedCommodityRef,
                                                                                  CommodityUnitOfMeasure value,
                                                                                  CommodityInventoryOwnership ownedBy,
                                                                                  CostCentreRef storeAtCostCentreRef,
                                                                                  DateTime dateTimeStamp,
                                                                                  DocumentRef documentId,
                                                                                  InventoryJournalTransactionInfo transactionInfo)
        {
            var journal = new CostCentreCommodityInventoryJournal
            {
                Id = Guid.NewGuid(),
                CommodityGradeRef = gradedCommodityRef,
                Value = value,
                OwnedBy = ownedBy,
                StoredAtCostCentreRef = storeAtCostCentreRef,
                DateTimeStamp = dateTimeStamp,
                DocumentId = documentId,
                TransactionInfo = transactionInfo,
            };
            return journal;
        }
    }
}

/*
 * Creates and submits a document that allocates hub inventory of one commodity grade to a
 * warehouse receipt. Allocate turns the hub and grade into references, builds an allocation
 * command through the factory, applies it to a new document and returns it. SubmitChanges later
 * wraps that document in a command envelope and hands it to command envelope processing.
 */
namespace Solnoto.Core.Workflow.WarehouseReceiptWorkflow
{
    using System;
    using System.Collections.Generic;
    using Solnoto.Core.Domain.InventoryEntities;
    using Solnoto.Core.Domain.Master.CommodityEntities;
    using Solnoto.Core.Domain.Master.CostCentreEntities;
    using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
    using Solnoto.Core.DomainCommands.Commands.CommandPackage;
    using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory;
    using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
    using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
    using Solnoto.Core.Server.CommandProcessing;
    using Solnoto.Core.Workflow.WorkflowShared;
    using Core.Domain.Master.CostCentreEntities;

    public class AllocateInventoryToWarehouseReceiptWorkflow : IAllocateInventoryToWarehouseReceiptWorkflow
    {
        private IAllocateInventoryToWarehouseReceiptCommandFactory _factory;
        private ICommandEnvelopeProcessing _commandEnvelopeProcessing;

        public AllocateInventoryToWarehouseReceiptWorkflow(IAllocateInventoryToWarehouseReceiptCommandFactory factory, ICommandEnvelopeProcessing commandEnvelopeProcessing)
        {
            _factory = factory;
            _commandEnvelopeProcessing = commandEnvelopeProcessing;
        }

        public AllocateInventoryToWarehouseReceiptDocument Allocate(DocumentWorkflowOriginationInfo originationInfo, Guid warehouseReceiptId, CostCentre hub, CommodityGrade commodityGrade, CommodityInventoryOwnership originalOwnership, List<AmountPerStore> amountPerStores)
        {
            // The receipt id, as a string, doubles as the document reference, and the route is set
            // to an empty route reference.
            var commonInfo = new CommonCommandCreationInfo
                             {
                                 DocumentReference = warehouseReceiptId.ToString(),
                                 GeneratedByCostCentre = originationInfo.CostCentre.GetMasterDataRef(),
                                 GeneratedByUser = originationInfo.User.GetMasterDataRef(),
                                 GeneratedOnRoute = RouteRef.CreateEmpty()
                             };

            // Original ownership and the per-store amounts are passed to the factory untouched,
            // while the hub and grade go in as references.
            AllocateInventoryToWarehouseReceiptCommand command = _factory.Create(commonInfo, hub.GetMasterDataRef(), commodityGrade.GetMasterDataRef(), originalOwnership, warehouseReceiptId, amountPerStores);
            var document = new AllocateInventoryToWarehouseReceiptDocument();
            document.Apply(command);
            return document;
        }

        public void SubmitChanges(AllocateInventoryToWarehouseReceiptDocument allocateInventoryToWarehouseReceiptDocument)
        {
            CommandEnvelope commandEnvelope = allocateInventoryToWarehouseReceiptDocument.GenerateCommandEnvelope();
            // The envelope goes to envelope processing rather than to an outgoing router as in the
            // vehicle manifest workflow. Nothing is processed until this method is called.
            _commandEnvelopeProcessing.Process(commandEnvelope);
        }
    }
}

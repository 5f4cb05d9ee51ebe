/*
 * Reverses an earlier warehouse receipt allocation. Deallocate passes the existing allocation
 * document to the factory for a deallocation command and rejects a null command with
 * WorkflowException. It then applies the command to a new deallocation document. SubmitChanges
 * turns that document into an envelope for command envelope processing.
 */
namespace Solnoto.Core.Workflow.WarehouseReceiptWorkflow
{
    using Solnoto.Core.Domain.InventoryEntities;
    using Solnoto.Core.Domain.Master.CommodityEntities;
    using Solnoto.Core.Domain.Master.CostCentreEntities;
    using Solnoto.Core.Domain.Transactional;
    using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
    using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
    using Solnoto.Core.DomainCommands.Commands.CommandPackage;
    using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory;
    using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
    using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
    using Solnoto.Core.Server.CommandProcessing;
    using Solnoto.Core.Workflow.WorkflowShared;
    using Core.Domain.Master.CostCentreEntities;
    using System;

    public class DeallocateInventoryFromWarehouseReceiptWorkflow : IDeallocateInventoryFromWarehouseReceiptWorkflow
    {
        private readonly IDeallocateInventoryFromWarehouseReceiptCommandFactory _commandFactory;
        private ICommandEnvelopeProcessing _commandEnvelopeProcessing;

        public DeallocateInventoryFromWarehouseReceiptWorkflow(IDeallocateInventoryFromWarehouseReceiptCommandFactory commandFactory, ICommandEnvelopeProcessing commandEnvelopeProcessing)
        {
            _commandFactory = commandFactory;
            _commandEnvelopeProcessing = commandEnvelopeProcessing;
        }

        public DeallocateInventoryFromWareHouseReceiptDocument Deallocate(DocumentWorkflowOriginationInfo originationInfo, AllocateInventoryToWarehouseReceiptDocument warehouseReceiptAlocationdoc)
        {
            // The allocation document's own id, not a warehouse receipt id, becomes the reference;
            // the route is empty, as in allocation.
            var commonInfo = new CommonCommandCreationInfo
            {
                DocumentReference = warehouseReceiptAlocationdoc.Id.ToString(),
                GeneratedByCostCentre = originationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = originationInfo.User.GetMasterDataRef(),
                GeneratedOnRoute = RouteRef.CreateEmpty()
            };

            // The whole allocation document goes to the factory, so what gets released is worked
            // out from that document rather than from separate arguments.
            DeallocateInventoryFromWarehouseReceiptCommand command = _commandFactory.Deallocate(warehouseReceiptAlocationdoc, commonInfo);

            if (command == null)
            {
                // As in the vehicle manifest workflow, the id reported is Guid.Empty, not the id
                // of the allocation document.
                throw new WorkflowException(DocumentType.DeallocateInventoryFromWarehouseReceipt, Guid.Empty, "DeallocateInventoryFromWarehouseReceiptCommand cannot be null");
            }

            // The returned document lives only in memory until it is passed to SubmitChanges.
            var document = new DeallocateInventoryFromWareHouseReceiptDocument();
            document.Apply(command);
            return document;
        }

        public void SubmitChanges(DeallocateInventoryFromWareHouseReceiptDocument document)
        {
            CommandEnvelope commandEnvelope = document.GenerateCommandEnvelope();
            _commandEnvelopeProcessing.Process(commandEnvelope);
        }
    }
}

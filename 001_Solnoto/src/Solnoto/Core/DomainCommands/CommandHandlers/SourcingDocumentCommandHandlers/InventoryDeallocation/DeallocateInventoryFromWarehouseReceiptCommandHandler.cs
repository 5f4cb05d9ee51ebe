/*
 * Handles deallocating inventory from a warehouse receipt by creating a new deallocation document
 * rather than editing an existing one. Execute checks the repository and requires that the
 * command's target id is not yet used. It then builds the document from the command and saves it
 * through the handler-data service. Next it asks the inventory workflow to deallocate against that
 * document, and finally sends the command to reporting. These four steps run in that order inside
 * one try block, so a failure at any step stops the later ones and reaches the caller as a
 * CommandHandlerException holding the original exception and the command.
 */
using System;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Workflow.InventoryWorkflow;
using Solnoto.Core.Reporting;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InventoryDeallocation
{
    public class DeallocateInventoryFromWarehouseReceiptCommandHandler : IDeallocateInventoryFromWarehouseReceiptCommandHandler
    {
        private readonly IDeallocateInventoryFromWarehouseReceiptRepository _deallocateInventoryFromWarehouseReceiptRepository;
        /// <summary>
        /// Holds the handler-data service whose Save persists the new document; the repository
        /// field above is only read for the existence check.
        /// </summary>
        private readonly IDeallocateInventoryFromWarehouseReceiptCommandHandlerData _deallocateInventoryFromWarehouseReceiptCommandHandler;
        private readonly ICommodityInventoryWorkflow _commodityInventoryWorkflow;
        private readonly ISendToReportingEngine _sendToReportingEngine;

        public DeallocateInventoryFromWarehouseReceiptCommandHandler(IDeallocateInventoryFromWarehouseReceiptRepository deallocateInventoryFromWarehouseReceiptRepository, IDeallocateInventoryFromWarehouseReceiptCommandHandlerData deallocateInventoryFromWarehouseReceiptCommandHandler, ICommodityInventoryWorkflow commodityInventoryWorkflow, ISendToReportingEngine sendToReportingEngine)
        {
            _deallocateInventoryFromWarehouseReceiptRepository = deallocateInventoryFromWarehouseReceiptRepository;
            _deallocateInventoryFromWarehouseReceiptCommandHandler = deallocateInventoryFromWarehouseReceiptCommandHandler;
            _commodityInventoryWorkflow = commodityInventoryWorkflow;
            _sendToReportingEngine = sendToReportingEngine;
        }

        public void Execute(DeallocateInventoryFromWarehouseReceiptCommand command)
        {
            // The lookup and the duplicate check sit outside the try block, so the already-exists
            // exception reaches the caller as thrown instead of being wrapped again by the catch
            // below.
            var doc = _deallocateInventoryFromWarehouseReceiptRepository.GetById(command.ApplyToDocument.Id);

            if (doc != null)
            {
                throw new CommandHandlerException(
                    string.Format("Handler for DeallocateInventoryFromWarehouseReceiptCommand - Document with id {0} already exists",
                                  command.ApplyToDocument.Id), command);
            }

            try
            {
                var d = new DeallocateInventoryFromWareHouseReceiptDocument();

                d.Apply(command);
                _deallocateInventoryFromWarehouseReceiptCommandHandler.Save(d);

                // Runs only after Save has returned, so a failed Save means no inventory change
                // and no report; if this call or the send below fails, this method does not remove
                // the saved document.
                _commodityInventoryWorkflow.DeallocateFromWareHouseReceipt(d);

                _sendToReportingEngine.Send(command);
            }
            catch (System.Exception x)
            {
                throw new CommandHandlerException("Error while executing handler for CreateHubAcquisitionDocumentCommand", x, command);
            }
        }
    }
}

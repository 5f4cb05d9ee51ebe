/*
 * Records an allocation of inventory to a warehouse receipt. It then passes the allocation to the
 * commodity inventory workflow and sends the command to the reporting engine. Execute refuses an
 * id that the allocation repository already knows. It builds a new allocation document, applies
 * the command to it, and saves it. Only after the save does it call the inventory workflow with
 * the saved document and then report the command. Each step in the try runs only if the one before
 * it succeeded.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Reporting;
using Solnoto.Core.Workflow.InventoryWorkflow;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InventoryAllocation
{
    public class AllocateInventoryToWarehouseReceiptCommandHandler : IAllocateInventoryToWarehouseReceiptCommandHandler
    {
        private IAllocateInventoryToWarehouseReceiptRepository _allocateInventoryToWarehouseReceiptRepository;
		private ISendToReportingEngine _sendToReportingEngine;
		private IAllocateInventoryToWarehouseReceiptCommandHandlerData _allocateInventoryToWarehouseReceiptCommandHandlerData;
        private ICommodityInventoryWorkflow _commodityInventoryWorkflow;

        public AllocateInventoryToWarehouseReceiptCommandHandler(
            IAllocateInventoryToWarehouseReceiptRepository allocateInventoryToWarehouseReceiptRepository,
            IAllocateInventoryToWarehouseReceiptCommandHandlerData allocateInventoryToWarehouseReceiptCommandHandlerData,
            ISendToReportingEngine sendToReportingEngine,
            ICommodityInventoryWorkflow commodityInventoryWorkflow)
        {
            _allocateInventoryToWarehouseReceiptRepository = allocateInventoryToWarehouseReceiptRepository;
	        _allocateInventoryToWarehouseReceiptCommandHandlerData = allocateInventoryToWarehouseReceiptCommandHandlerData;
        	_sendToReportingEngine = sendToReportingEngine;
            _commodityInventoryWorkflow = commodityInventoryWorkflow;
        }


		public void Execute(AllocateInventoryToWarehouseReceiptCommand command)
		{
			// A document already found under this id counts as a duplicate allocation, and the
			// command is rejected before anything is built or saved.
			if(_allocateInventoryToWarehouseReceiptRepository.GetById(command.ApplyToDocument.Id) != null)
			{
				throw new CommandHandlerException(string.Format("Handler for AllocateInventoryToWarehouseReceiptCommand - Document with id {0} already exists", command.ApplyToDocument.Id), command);

			}

			try
			{
			    // The fresh document gets all of its content from the command through Apply, so
			    // Apply has to come before Save.
			    var document = new AllocateInventoryToWarehouseReceiptDocument();
				document.Apply(command);
			    _allocateInventoryToWarehouseReceiptCommandHandlerData.Save(document);

			    // The workflow receives the document after it has been saved. If this call throws,
			    // the Save has already run, and nothing in this handler reverses it.
			    _commodityInventoryWorkflow.AllocateToWarehouseReceipt(document);

			    // Reporting comes last, so the engine receives only commands whose save and
			    // workflow steps completed without an exception.
			    _sendToReportingEngine.Send(command);
			}
			catch (Exception ex)
			{
				// Failures from any step in the try, whether apply, save, workflow or reporting,
				// reach the caller as one wrapped exception with the command attached.
				throw new CommandHandlerException("Error while executing handler for CreateHubAcquisitionDocumentCommand", ex, command);
			}
		}
    }
}

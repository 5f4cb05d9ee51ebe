/*
 * Confirms a commodity transfer document and passes the result on. After loading the document by
 * the command's id, it applies the confirm command and saves the document. It then has the
 * inventory workflow transfer stock for the document and finally sends the command to the
 * reporting engine. The handler holds four injected services and no other state, and the order of
 * calls inside Execute is fixed.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Reporting;
using Solnoto.Core.Workflow.InventoryWorkflow;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.CommodityMovementCommandHandlers
{
    public class TransferDocumentConfirmCommandHandler : ITransferDocumentConfirmCommandHandler, ICommandHandler<ConfirmCommodityTransfer>
    {
        private readonly ITransferDocumentCommandHandlerData _transferDocumentCommandHandlerData;
        private readonly ITransferDocumentRepository _transferDocumentRepository;
        private readonly ICommodityInventoryWorkflow _commodityInventoryWorkflow;
        private readonly ISendToReportingEngine _sendToReportingEngine;

        public TransferDocumentConfirmCommandHandler(ITransferDocumentCommandHandlerData transferDocumentCommandHandlerData, ITransferDocumentRepository transferDocumentRepository, ICommodityInventoryWorkflow commodityInventoryWorkflow, ISendToReportingEngine sendToReportingEngine)
        {
            _transferDocumentCommandHandlerData = transferDocumentCommandHandlerData;
            _transferDocumentRepository = transferDocumentRepository;
            _commodityInventoryWorkflow = commodityInventoryWorkflow;
            _sendToReportingEngine = sendToReportingEngine;
        }
        public void Execute(ConfirmCommodityTransfer command)
        {
            var document = _transferDocumentRepository.GetById(command.ApplyToDocument.Id);
            if (document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for ConfirmCommodityTransfer - Document with id {0} does not exists", command.ApplyToDocument.Id),
                    command);
            }

            try
            {
                // TransferStock is passed the same document instance that Apply has just changed
                // and Save has been called on, together with the command. Reporting is reached
                // only if the stock transfer returns normally.
                document.Apply(command);
                _transferDocumentCommandHandlerData.Save(document);

                _commodityInventoryWorkflow.TransferStock(document, command);
                //send to reporting engine
                _sendToReportingEngine.Send(command);
            }
            catch (Exception ex)
            {
                // Failures from Apply, Save, TransferStock and Send are all wrapped the same way,
                // so the exception type does not show which step failed. The inner exception holds
                // the cause.
                throw new CommandHandlerException("Error while executing handler for ConfirmCommodityTransfer",
                    ex, command);
            }
        }
    }
}

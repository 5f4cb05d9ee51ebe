/*
 * Confirms a commodity release document and then acts on the confirmed state. The document is
 * loaded, the confirm command is applied and the document is saved. After that, the inventory
 * workflow releases stock against the document and the command is sent to the reporting engine.
 * All four steps after the existence check run inside one try block in that fixed order.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Reporting;
using Solnoto.Core.Workflow.InventoryWorkflow;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.CommodityMovementCommandHandlers
{
    public class ReleaseDocumentConfirmCommandHandler : IReleaseDocumentConfirmCommandHandler, ICommandHandler<ConfirmCommodityRelease>
    {
        private readonly IReleaseDocumentCommandHandlerData _releaseDocumentCommandHandlerData;
        private readonly IReleaseDocumentRepository _releaseDocumentRepository;
        private readonly ICommodityInventoryWorkflow _commodityInventoryWorkflow;
        private readonly ISendToReportingEngine _sendToReportingEngine;
        public ReleaseDocumentConfirmCommandHandler(IReleaseDocumentCommandHandlerData releaseDocumentCommandHandlerData, IReleaseDocumentRepository releaseDocumentRepository, ICommodityInventoryWorkflow commodityInventoryWorkflow, ISendToReportingEngine sendToReportingEngine)
        {
            _releaseDocumentCommandHandlerData = releaseDocumentCommandHandlerData;
            _releaseDocumentRepository = releaseDocumentRepository;
            _commodityInventoryWorkflow = commodityInventoryWorkflow;
            _sendToReportingEngine = sendToReportingEngine;
        }
        public void Execute(ConfirmCommodityRelease command)
        {
            var document = _releaseDocumentRepository.GetById(command.ApplyToDocument.Id);
            if (document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for ConfirmCommodityRelease - Document with id {0} does not exists", command.ApplyToDocument.Id),
                    command);
            }

            try
            {
                // Each later step depends on the earlier ones. ReleaseStock receives the document
                // after Apply has changed it and Save has been called, and Send is reached only
                // when ReleaseStock returns without throwing.
                document.Apply(command);
                _releaseDocumentCommandHandlerData.Save(document);

                _commodityInventoryWorkflow.ReleaseStock(document, command);
                //send to reporting engine
                _sendToReportingEngine.Send(command);
            }
            catch (Exception ex)
            {
                // A failure in any of the four steps is rethrown as one CommandHandlerException
                // with the command attached. This includes the stock release or reporting steps
                // that run after the save call.
                throw new CommandHandlerException("Error while executing handler for ConfirmCommodityRelease",
                    ex, command);
            }
        }
    }
}

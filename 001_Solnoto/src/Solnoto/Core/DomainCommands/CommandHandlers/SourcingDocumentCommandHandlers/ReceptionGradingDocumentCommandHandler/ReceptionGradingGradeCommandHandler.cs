/*
 * Applies a grade command to an existing reception grading document and then drives inventory and
 * reporting from it. Execute loads the document and throws a CommandHandlerException if it is
 * missing. It then applies the command, saves the document, asks the inventory workflow to receive
 * graded stock using both the document and the command, and sends the command to reporting. None
 * of these steps is inside a try block, so exceptions from any of them reach the caller as thrown,
 * not wrapped in a CommandHandlerException.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Reporting;
using Solnoto.Core.Workflow.InventoryWorkflow;
using Solnoto.Core.Domain.Transactional;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.ReceptionGradingDocumentCommandHandler
{
    public class ReceptionGradingGradeCommandHandler : IReceptionGradingGradeCommandHandler
    {
        private readonly IReceptionGradingDocumentRepository _receptionGradingDocumentRepository;
        private readonly IReceptionGradingDocumentCommandHandlerData _receptionGradingDocumentCommandHandlerData;
        private ICommodityInventoryWorkflow _commodityInventoryWorkflow;
        private ISendToReportingEngine _sendToReportingEngine;

        public ReceptionGradingGradeCommandHandler(IReceptionGradingDocumentRepository receptionGradingDocumentRepository, IReceptionGradingDocumentCommandHandlerData receptionGradingDocumentCommandHandlerData, ICommodityInventoryWorkflow commodityInventoryWorkflow, ISendToReportingEngine sendToReportingEngine)
        {
            _receptionGradingDocumentRepository = receptionGradingDocumentRepository;
            _receptionGradingDocumentCommandHandlerData = receptionGradingDocumentCommandHandlerData;
            _commodityInventoryWorkflow = commodityInventoryWorkflow;
            _sendToReportingEngine = sendToReportingEngine;
        }

        public void Execute(ReceptionGrading_Grade_Command command)
        {
            var doc = _receptionGradingDocumentRepository.GetById(command.ApplyToDocument.Id);

            if (doc == null)
            {
                throw new CommandHandlerException(
                    string.Format("Handler for ReceptionGrading_Grade_Command - Document with id {0} does not exists",
                                  command.ApplyToDocument.Id), command);
            }

            // Apply runs first so the document that is saved and then handed to the workflow
            // already carries the grade.
            doc.Apply(command);
            _receptionGradingDocumentCommandHandlerData.Save(doc);
            // Runs after Save and before reporting: if it throws, the graded document is already
            // saved and the command is not reported.
            _commodityInventoryWorkflow.ReceiveGradedStock(doc, command);

            _sendToReportingEngine.Send(command);
        }
    }
}

/*
 * Confirms a batch inspection weighing on an existing reception grading document. Execute looks up
 * the document by the command's target id and throws a CommandHandlerException if it is absent.
 * Otherwise it applies the command and saves the document through the handler-data service. Unlike
 * the grade handler in this group, confirmation here neither calls the inventory workflow nor
 * reports to the reporting engine; it only changes and stores the document.
 */
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.ReceptionGradingDocumentCommandHandler
{
    public class ReceptionGradingBatchInspectionWeighingConfirmCommandHandler : IReceptionGradingBatchInspectionWeighingConfirmCommandHandler
    {
        private readonly IReceptionGradingDocumentRepository _receptionGradingDocumentRepository;
        private readonly IReceptionGradingDocumentCommandHandlerData _receptionGradingDocumentCommandHandlerData;

        public ReceptionGradingBatchInspectionWeighingConfirmCommandHandler(IReceptionGradingDocumentRepository receptionGradingDocumentRepository, IReceptionGradingDocumentCommandHandlerData receptionGradingDocumentCommandHandlerData)
        {
            _receptionGradingDocumentRepository = receptionGradingDocumentRepository;
            _receptionGradingDocumentCommandHandlerData = receptionGradingDocumentCommandHandlerData;
        }

        public void Execute(ReceptionGrading_BatchInspectionWeighing_Confirm_Command command)
        {
            // The id comes from command.ApplyToDocument, so the command must name a document that
            // already exists; there is no create-on-miss path.
            var doc = _receptionGradingDocumentRepository.GetById(command.ApplyToDocument.Id);

            if (doc == null)
            {
                throw new CommandHandlerException(
                    string.Format("Handler for ReceptionGrading_BatchInspectionWeighing_Confirm_Command - Document with id {0} does not exists",
                                  command.ApplyToDocument.Id), command);
            }

            try
            {
                // An exception from Apply skips Save, so a rejected confirmation leaves the stored
                // document unchanged by this call, and the failure is wrapped below with the
                // command attached.
                doc.Apply(command);
                _receptionGradingDocumentCommandHandlerData.Save(doc);
            }
            catch (System.Exception x)
            {
                throw new CommandHandlerException("Error while executing handler for ReceptionGrading_BatchInspectionWeighing_Confirm_Command", x, command);
            }

        }
    }
}

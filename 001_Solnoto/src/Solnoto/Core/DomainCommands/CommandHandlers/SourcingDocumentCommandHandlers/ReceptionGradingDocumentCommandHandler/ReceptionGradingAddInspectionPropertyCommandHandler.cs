/*
 * Applies an add-inspection-property command to an existing reception grading document and
 * persists the result. Execute loads the document by the command's target id and throws a
 * CommandHandlerException when none is found. Otherwise it lets the document apply the command and
 * then saves it through the handler-data service. Any exception from Apply or Save is rethrown as
 * a CommandHandlerException that keeps the original as its inner exception, along with the
 * command.
 */
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.ReceptionGradingDocumentCommandHandler
{
    public class ReceptionGradingAddInspectionPropertyCommandHandler : IReceptionGradingAddInspectionPropertyCommandHandler
    {
        private readonly IReceptionGradingDocumentRepository _receptionGradingDocumentRepository;
        private readonly IReceptionGradingDocumentCommandHandlerData _receptionGradingDocumentCommandHandlerData;

        public ReceptionGradingAddInspectionPropertyCommandHandler(IReceptionGradingDocumentRepository receptionGradingDocumentRepository, IReceptionGradingDocumentCommandHandlerData receptionGradingDocumentCommandHandlerData)
        {
            _receptionGradingDocumentRepository = receptionGradingDocumentRepository;
            _receptionGradingDocumentCommandHandlerData = receptionGradingDocumentCommandHandlerData;
        }

        public void Execute(ReceptionGrading_Add_InspectionProperty_Command command)
        {
            // The missing-document check stays outside the try block, so its exception is not
            // wrapped a second time by the catch below.
            var doc = _receptionGradingDocumentRepository.GetById(command.ApplyToDocument.Id);

            if (doc == null)
            {
                throw new CommandHandlerException(
                    string.Format("Handler for ReceptionGrading_Add_InspectionProperty_Command - Document with id {0} does not exists",
                                  command.ApplyToDocument.Id), command);
            }

            try
            {
                // Apply must come before Save so the stored document includes the change; if Apply
                // throws, Save is never called.
                doc.Apply(command);
                _receptionGradingDocumentCommandHandlerData.Save(doc);
            }
            catch (System.Exception x)
            {
                throw new CommandHandlerException("Error while executing handler for ReceptionGrading_Add_InspectionProperty_Command", x, command);
            }
        }
    }
}

/*
 * Adds a batch inspection weighing to a reception grading document that already exists, rather
 * than creating a grading document. Execute loads the document by the command's target id and
 * throws when it is missing. It then applies the command and saves the updated document through
 * the handler-data service. Errors from Apply or Save are rethrown as a CommandHandlerException
 * with the original exception and the command attached.
 */
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Reporting;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.ReceptionGradingDocumentCommandHandler
{
    public class ReceptionGradingBatchInspectionWeighingCreateCommandHandler : IReceptionGradingBatchInspectionWeighingCreateCommandHandler
    {
        /// <summary>
        /// Used only to find the document; all writes go through the handler-data field below.
        /// </summary>
        private readonly IReceptionGradingDocumentRepository _receptionGradingDocumentRepository;
        private readonly IReceptionGradingDocumentCommandHandlerData _receptionGradingDocumentCommandHandlerData;

        public ReceptionGradingBatchInspectionWeighingCreateCommandHandler(IReceptionGradingDocumentRepository receptionGradingDocumentRepository, IReceptionGradingDocumentCommandHandlerData receptionGradingDocumentCommandHandlerData, ISendToReportingEngine sendToReportingEngine)
        {
            _receptionGradingDocumentRepository = receptionGradingDocumentRepository;
            _receptionGradingDocumentCommandHandlerData = receptionGradingDocumentCommandHandlerData;
        }

        public void Execute(ReceptionGrading_BatchInspectionWeighing_Create_Command command)
        {
            var doc = _receptionGradingDocumentRepository.GetById(command.ApplyToDocument.Id);

            // A null result means no grading document exists for that id; the weighing is only
            // ever added to a found document, so the handler stops here before any change.
            if (doc == null)
            {
                throw new CommandHandlerException(
                    string.Format("Handler for ReceptionGrading_BatchInspectionWeighing_Create_Command - Document with id {0} does not exists",
                                  command.ApplyToDocument.Id), command);
            }

            try
            {
                doc.Apply(command);
                _receptionGradingDocumentCommandHandlerData.Save(doc);
            }
            catch (System.Exception x)
            {
                throw new CommandHandlerException("Error while executing handler for ReceptionGrading_BatchInspectionWeighing_Create_Command", x, command);
            }
        }
    }
}

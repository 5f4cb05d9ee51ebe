/*
 * Records a container weight for a batch inspection weighing on an existing reception grading
 * document. The handler reads the document through the repository and fails fast when the
 * command's target id has no document. It then applies the command to the loaded document and
 * saves it through the handler-data service. Reading uses the repository and writing uses the
 * handler-data service, and only the write step is inside the try block.
 */
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.ReceptionGradingDocumentCommandHandler
{
    public class ReceptionGradingBatchInspectionWeighingAddContainerWeightCommandHandler : IReceptionGradingBatchInspectionWeighingAddContainerWeightCommandHandler
    {
        private readonly IReceptionGradingDocumentRepository _receptionGradingDocumentRepository;
        private readonly IReceptionGradingDocumentCommandHandlerData _receptionGradingDocumentCommandHandlerData;

        public ReceptionGradingBatchInspectionWeighingAddContainerWeightCommandHandler(IReceptionGradingDocumentRepository receptionGradingDocumentRepository, IReceptionGradingDocumentCommandHandlerData receptionGradingDocumentCommandHandlerData)
        {
            _receptionGradingDocumentRepository = receptionGradingDocumentRepository;
            _receptionGradingDocumentCommandHandlerData = receptionGradingDocumentCommandHandlerData;
        }

        /// <summary>
        /// Failures in Apply or Save become a CommandHandlerException naming this command, with the
        /// original kept as the inner exception. A missing document produces its own exception
        /// before any change is made.
        /// </summary>
        public void Execute(ReceptionGrading_BatchInspectionWeighing_AddContainerWeight_Command command)
        {
            var doc = _receptionGradingDocumentRepository.GetById(command.ApplyToDocument.Id);

            if (doc == null)
            {
                throw new CommandHandlerException(
                    string.Format("Handler for ReceptionGrading_BatchInspectionWeighing_AddContainerWeight_Command - Document with id {0} does not exists",
                                  command.ApplyToDocument.Id), command);
            }

            try
            {
                // The document instance returned by GetById is changed in place, and that same
                // instance is the one passed to Save.
                doc.Apply(command);
                _receptionGradingDocumentCommandHandlerData.Save(doc);
            }
            catch (System.Exception x)
            {
                throw new CommandHandlerException("Error while executing handler for ReceptionGrading_BatchInspectionWeighing_AddContainerWeight_Command", x, command);
            }

        }
    }
}

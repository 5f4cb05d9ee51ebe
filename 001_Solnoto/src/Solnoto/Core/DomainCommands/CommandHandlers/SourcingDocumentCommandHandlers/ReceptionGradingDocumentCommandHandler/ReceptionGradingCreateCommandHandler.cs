/*
 * Creates a new reception grading document from a create command. Execute first checks that no
 * document already exists under the command's target id and throws a CommandHandlerException if
 * one does. As a result, sending the same create command twice fails on the second call instead of
 * producing a second document. It then builds an empty ReceptionGradingDocument, lets it apply the
 * command, and saves it through the handler-data service.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.ReceptionGradingDocumentCommandHandler
{
    public class ReceptionGradingCreateCommandHandler : IReceptionGradingCreateCommandHandler
    {
        private readonly IReceptionGradingDocumentRepository _receptionGradingDocumentRepository;
        private readonly IReceptionGradingDocumentCommandHandlerData _receptionGradingDocumentCommandHandlerData;

        public ReceptionGradingCreateCommandHandler(IReceptionGradingDocumentRepository receptionGradingDocumentRepository, IReceptionGradingDocumentCommandHandlerData receptionGradingDocumentCommandHandlerData)
        {
            _receptionGradingDocumentRepository = receptionGradingDocumentRepository;
            _receptionGradingDocumentCommandHandlerData = receptionGradingDocumentCommandHandlerData;
        }

        public void Execute(ReceptionGrading_Create_Command command)
        {
            var doc = _receptionGradingDocumentRepository.GetById(command.ApplyToDocument.Id);

            if (doc != null)
            {
                throw new CommandHandlerException(
                    string.Format("Handler for ReceptionGrading_Create_Command - Document with id {0} already exists",
                                  command.ApplyToDocument.Id), command);
            }

            try
            {
                // The new instance is filled only by Apply. It is saved only after Apply succeeds,
                // and any exception from either step is wrapped with the command attached.
                var d = new ReceptionGradingDocument();
                d.Apply(command);
                _receptionGradingDocumentCommandHandlerData.Save(d);
            }
            catch (System.Exception x)
            {
                throw new CommandHandlerException("Error while executing handler for ReceptionGrading_Create_Command", x, command);
            }
        }
    }
}

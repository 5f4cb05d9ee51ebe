/*
 * Specialises ICommandHandler for ConfirmFieldAcquisitionDocumentCommand, giving that handler its
 * own interface type with no members of its own.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public interface IConfirmFieldAcquisitionDocumentCommandHandler : ICommandHandler<ConfirmFieldAcquisitionDocumentCommand>
    {
    }
}

/*
 * Specialises ICommandHandler for CreateHubAcquisitionDocumentCommand; the interface body is
 * empty, so every member comes from the base.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler
{
    public interface ICreateHubAcquisitionDocumentCommandHandler : ICommandHandler<CreateHubAcquisitionDocumentCommand>
    {
    }
}

/*
 * Binds ICommandHandler to CreateVehicleUnloadingDocumentCommand, with an empty interface body.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleUnloadingCommands;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleUnloadingDocumentCommandHandlers
{
    public interface ICreateVehicleUnloadingDocumentCommandHandler : ICommandHandler<CreateVehicleUnloadingDocumentCommand>
    {
    }
}

/*
 * Specialises ICommandHandler for ConfirmVehicleLoadingDocumentCommand through an empty body.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands;

namespace Solnoto.Core.DomainCommands.CommandHandlers.VehicleLoadingHandler
{
    public interface IConfirmVehicleLoadingDocumentCommandHandler : ICommandHandler<ConfirmVehicleLoadingDocumentCommand>
    {
    }
}

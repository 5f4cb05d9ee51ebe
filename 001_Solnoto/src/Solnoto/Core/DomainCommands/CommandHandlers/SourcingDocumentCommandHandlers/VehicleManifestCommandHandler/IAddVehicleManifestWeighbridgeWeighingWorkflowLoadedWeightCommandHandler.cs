/*
 * Specialises ICommandHandler for
 * AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand, with no members of its own.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleManifestCommandHandler
{
    public interface IAddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommandHandler : ICommandHandler<AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand>
    {
    }
}

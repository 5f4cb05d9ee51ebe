/*
 * Wraps an AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand, carrying the
 * loaded-vehicle weighing step for a hub acquisition under a distinct CommandType.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands
{
    public class HubAcquisitionDocumentInspectionWeighBridgeLoadedWeighCommand
        : Command
    {
        public AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand DelegatedCommand { get; set; }

        public override CommandType CommandType
        {
            get { return CommandType.HubAcquisitionDocumentInspectionWeighBridgeLoadedWeigh; }
        }
    }
}

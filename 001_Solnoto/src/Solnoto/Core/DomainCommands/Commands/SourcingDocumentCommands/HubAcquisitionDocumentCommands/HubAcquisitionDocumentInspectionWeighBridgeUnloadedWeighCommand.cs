/*
 * Wraps an AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand, carrying the
 * unloaded-vehicle weighing step for a hub acquisition under a distinct CommandType.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands
{
    public class HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeighCommand
        : Command
    {
        public AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand DelegatedCommand { get; set; }

        public override CommandType CommandType
        {
            get { return CommandType.HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeigh; }
        }
    }
}

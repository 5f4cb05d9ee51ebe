/*
 * Wraps a ConfirmWeighbridgeInspectionWeighingWorkflowCommand, so confirming a vehicle manifest's
 * weighbridge workflow is carried under its own CommandType.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest
{
    public class ConfirmVehicleManifestWeighbridgeWorkflowCommand : Command
    {
        public ConfirmWeighbridgeInspectionWeighingWorkflowCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get
            {
                return CommandType.ConfirmVehicleManifestWeighbridgeWorkflow;
            }
        }
        
    }
}

/*
 * Wraps a ConfirmFlatbedInspectionWeighingWorkflowCommand from the
 * InspectionDocumentWorkflowCommands namespace. It reports
 * CommandType.VehicleManifestConfirmFlatbedWeighingWorkflow.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest
{
    public class VehicleManifestConfirmFlatbedWeighingWorkflowCommand : Command
    {
        public ConfirmFlatbedInspectionWeighingWorkflowCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get {
                return CommandType.VehicleManifestConfirmFlatbedWeighingWorkflow;
            }
        }
    }
}

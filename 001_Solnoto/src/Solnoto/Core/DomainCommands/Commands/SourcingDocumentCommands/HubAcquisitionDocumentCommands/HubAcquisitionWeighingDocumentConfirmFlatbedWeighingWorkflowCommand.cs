/*
 * Wraps a ConfirmFlatbedInspectionWeighingWorkflowCommand for a hub acquisition. The reported
 * CommandType member is HubAcquisitionDocumentConfirmFlatbedWeighingWorkflow, without the
 * "Weighing" word that appears in the class name.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands
{
    public class HubAcquisitionWeighingDocumentConfirmFlatbedWeighingWorkflowCommand : Command
    {
        public ConfirmFlatbedInspectionWeighingWorkflowCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get
            {
                return CommandType.HubAcquisitionDocumentConfirmFlatbedWeighingWorkflow;
            }
        }
    }
}

/*
 * Wraps a CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand in DelegatedCommand, under
 * CommandType CreateHubAcquisitionDocumentWeighbridgeWeighingWorkflow.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands
{
    public class CreateHubAcquisitionDocumentWeighBridgeWeighingWorkflowCommand : Command
    {
        public CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand DelegatedCommand { get; set; }

        public override CommandType CommandType
        {
            get { return CommandType.CreateHubAcquisitionDocumentWeighbridgeWeighingWorkflow; }
        }
    }
}

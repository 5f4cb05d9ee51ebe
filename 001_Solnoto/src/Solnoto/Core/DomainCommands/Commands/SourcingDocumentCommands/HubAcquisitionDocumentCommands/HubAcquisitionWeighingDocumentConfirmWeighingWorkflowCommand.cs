/*
 * Wraps a ConfirmWeighbridgeInspectionWeighingWorkflowCommand. It reports
 * HubAcquisitionWeighingDocumentConfirmWeighBridgeWeighingWorkflow, which names the weighbridge
 * even though the class name does not.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands
{
    public class HubAcquisitionWeighingDocumentConfirmWeighingWorkflowCommand : Command
    {
        public ConfirmWeighbridgeInspectionWeighingWorkflowCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get
            {
                return CommandType.HubAcquisitionWeighingDocumentConfirmWeighBridgeWeighingWorkflow;
            }
        }
    }
}

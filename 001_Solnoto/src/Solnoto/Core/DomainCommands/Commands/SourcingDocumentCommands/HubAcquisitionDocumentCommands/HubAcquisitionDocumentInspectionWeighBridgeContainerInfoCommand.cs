/*
 * Wraps an AddWeighbridgeInspectionWorkflowContainerInfoCommand, so container information for a
 * hub acquisition weighbridge workflow is carried under its own CommandType.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands
{
    public class HubAcquisitionDocumentInspectionWeighBridgeContainerInfoCommand : Command
    {
        public AddWeighbridgeInspectionWorkflowContainerInfoCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get { return CommandType.HubAcquisitionDocumentInspectionWeighBridgeContainerInfo; }
        }
    }
}

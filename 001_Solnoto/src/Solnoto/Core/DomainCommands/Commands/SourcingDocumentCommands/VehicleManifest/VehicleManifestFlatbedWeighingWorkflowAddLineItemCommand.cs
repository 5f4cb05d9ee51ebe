/*
 * Wraps an AddFlatbedInspectionWeighingWorkflowLineItemCommand for a vehicle manifest. The
 * reported CommandType member is VehicleManifestInspectionFlatbedAddLineItem.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest
{
    public class VehicleManifestFlatbedWeighingWorkflowAddLineItemCommand : Command
    {
        public AddFlatbedInspectionWeighingWorkflowLineItemCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get { return CommandType.VehicleManifestInspectionFlatbedAddLineItem; }
        }
    }
}

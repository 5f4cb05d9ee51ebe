/*
 * Wraps an AddFlatbedInspectionWeighingWorkflowLineItemCommand for a hub acquisition document. The
 * CommandType member it reports is HubAcquisitionDocumentInspectionFlatbedAddLineItem, whose word
 * order differs from the class name.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands
{
    public class HubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommand : Command
    {
        public AddFlatbedInspectionWeighingWorkflowLineItemCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get
            {
                return CommandType.HubAcquisitionDocumentInspectionFlatbedAddLineItem;
            }
        }
    }
}

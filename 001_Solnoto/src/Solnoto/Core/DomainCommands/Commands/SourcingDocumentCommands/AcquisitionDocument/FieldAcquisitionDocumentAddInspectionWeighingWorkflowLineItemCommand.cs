/*
 * Wraps an AddFieldInspectionWeighingWorkflowLineItemCommand in DelegatedCommand, so adding a line
 * item is carried under the field-acquisition-specific CommandType below.
 */
using Solnoto.Core.Commands;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument
{
    public class FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand : Command
    {
        public AddFieldInspectionWeighingWorkflowLineItemCommand DelegatedCommand { get; set; }
        public override CommandType CommandType
        {
            get { return CommandType.FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItem; }
        }
    }
}

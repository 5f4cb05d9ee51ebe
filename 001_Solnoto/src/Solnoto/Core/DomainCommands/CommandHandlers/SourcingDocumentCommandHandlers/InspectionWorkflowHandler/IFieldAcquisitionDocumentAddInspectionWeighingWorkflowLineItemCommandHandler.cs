/*
 * Sits with the inspection workflow handlers but takes
 * FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand from the
 * AcquisitionDocument command namespace. No members are added.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InspectionWorkflowHandler
{
    public interface IFieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommandHandler : ICommandHandler<FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand>
    {
    }
}

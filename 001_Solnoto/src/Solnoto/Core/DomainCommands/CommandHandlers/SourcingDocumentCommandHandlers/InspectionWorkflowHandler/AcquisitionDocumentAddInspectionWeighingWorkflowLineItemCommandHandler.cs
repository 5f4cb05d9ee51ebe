/*
 * Adds an inspection weighing line item to an existing field acquisition document. Execute fetches
 * the document from the field acquisition repository by the command's target id and refuses to go
 * on when nothing is found. It has the document apply the command and then saves the document
 * through the shared handler-data object. The repository is used only for reading and the
 * handler-data object only for writing.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.AcquisitionDocumentHandler;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InspectionWorkflowHandler
{
    public class AcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommandHandler : IFieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommandHandler
    {
        private IFieldAcquisitionDocumentRepository _acquisitionDocumentRepository;
        private IFieldAcquisitionDocumentCommandHandlerData _acquisitionDocumentCommandHandlerData;

        public AcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommandHandler(IFieldAcquisitionDocumentRepository acquisitionDocumentRepository,
            IFieldAcquisitionDocumentCommandHandlerData acquisitionDocumentCommandHandlerData)
        {
            _acquisitionDocumentRepository = acquisitionDocumentRepository;
            _acquisitionDocumentCommandHandlerData = acquisitionDocumentCommandHandlerData;
        }


        public void Execute(FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand command)
        {
            var document = _acquisitionDocumentRepository.GetById(command.ApplyToDocument.Id);

            // Throwing before the try keeps the not-found case apart from failures inside Apply or
            // Save, which get their own wrapped error.
            if(document == null)
            {
                throw new CommandHandlerException(string.Format("Handler for AcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand - Document with id {0} does not exists", command.ApplyToDocument), command);
            }

            try
            {
                // The document changes itself here and Save then writes that changed object.
                // Reordering these two lines would save the document without the new line item.
                document.Apply(command);
                _acquisitionDocumentCommandHandlerData.Save(document);
            }
            catch (Exception ex)
            {
                // The caught exception becomes the inner exception, so the cause of a failed Apply
                // or Save stays available to the caller.
                throw new CommandHandlerException("Error while executing handler for AcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand", ex, command);
            }
        }
    }
}

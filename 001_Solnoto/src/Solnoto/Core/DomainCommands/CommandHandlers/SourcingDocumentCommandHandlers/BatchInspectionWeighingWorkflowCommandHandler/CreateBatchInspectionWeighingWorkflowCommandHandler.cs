/*
 * Creates a new batch inspection weighing workflow document. It first checks that no inspection
 * workflow document exists under the command's id. It then builds an empty batch document, applies
 * the create command to fill it and saves it through the handler data service. Unlike the add and
 * confirm handlers, the lookup here is only an existence test, so the result is not cast.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.BatchInspectionWeighingWorkflowCommandHandler
{
    public class CreateBatchInspectionWeighingWorkflowCommandHandler : ICreateBatchInspectionWeighingWorkflowCommandHandler, ICommandHandler<CreateBatchInspectionWeighingWorkflowCommand>
    {
        private readonly IInspectionWeighingWorkflowDocumentRepository _inspectionWeighingWorkflowDocumentRepository;
        private readonly IInspectionWeighingWorkflowDocumentCommandHandlerData _inspectionWeighingWorkflowDocumentCommandHandlerData;
        public CreateBatchInspectionWeighingWorkflowCommandHandler(IInspectionWeighingWorkflowDocumentRepository inspectionWeighingWorkflowDocumentRepository, IInspectionWeighingWorkflowDocumentCommandHandlerData inspectionWeighingWorkflowDocumentCommandHandlerData)
        {
            _inspectionWeighingWorkflowDocumentRepository = inspectionWeighingWorkflowDocumentRepository;
            _inspectionWeighingWorkflowDocumentCommandHandlerData = inspectionWeighingWorkflowDocumentCommandHandlerData;
        }
        public void Execute(CreateBatchInspectionWeighingWorkflowCommand command)
        {
            var document = _inspectionWeighingWorkflowDocumentRepository.GetById(command.ApplyToDocument.Id);
            // Any stored document with this id blocks creation, whatever its inspection workflow
            // subtype, because the result of GetById is not cast before this check.
            if (document != null)
            {
                throw new CommandHandlerException(string.Format("Handler for CreateBatchInspectionWeighingWorkflowCommand - Document with id {0} already exists", command.ApplyToDocument.Id),
                    command);
            }

            try
            {
                // The new document starts empty and takes its state from the command in Apply. It
                // is saved only if Apply succeeds.
                var batchInspectionWeighingWorkflowDocument = new BatchInspectionWeighingWorkflowDocument();
                batchInspectionWeighingWorkflowDocument.Apply(command);
                _inspectionWeighingWorkflowDocumentCommandHandlerData.Save(batchInspectionWeighingWorkflowDocument);
            }
            catch (Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for CreateBatchInspectionWeighingWorkflowCommand",
                    ex, command);
            }
        }
    }
}

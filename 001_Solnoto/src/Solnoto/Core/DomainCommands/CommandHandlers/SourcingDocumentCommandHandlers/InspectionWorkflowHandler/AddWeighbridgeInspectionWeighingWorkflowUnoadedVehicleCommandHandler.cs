/*
 * Records the unloaded-vehicle weight on an existing weighbridge inspection weighing workflow
 * document. Execute reads the document by the command's target id and narrows it to the
 * weighbridge type. It fails when the result is null, then has the document apply the command and
 * saves it through the handler-data object. Its steps match the loaded-vehicle handler; only the
 * command type differs.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InspectionWorkflowHandler
{
    public class AddWeighbridgeInspectionWeighingWorkflowUnoadedVehicleCommandHandler
        : IAddWeighbridgeInspectionWeighingWorkflowUnoadedVehicleCommandHandler
    {
        private IInspectionWeighingWorkflowDocumentRepository _inspectionWeighingWorkflowDocumentRepository;
        private IInspectionWeighingWorkflowDocumentCommandHandlerData _documentCommandHandlerData;

        public AddWeighbridgeInspectionWeighingWorkflowUnoadedVehicleCommandHandler(
            IInspectionWeighingWorkflowDocumentRepository inspectionWeighingWorkflowDocumentRepository,
            IInspectionWeighingWorkflowDocumentCommandHandlerData documentCommandHandlerData)
        {
            _inspectionWeighingWorkflowDocumentRepository = inspectionWeighingWorkflowDocumentRepository;
            _documentCommandHandlerData = documentCommandHandlerData;
        }


        public void Execute(AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand command)
        {
            // The `as` cast returns null when the stored document is of another kind, for example
            // a field inspection document. The null check below treats that the same as no record.
            var document =
                _inspectionWeighingWorkflowDocumentRepository.GetById(command.ApplyToDocument.Id) as
                WeighbridgeInspectionWeighingWorkflowDocument;

            // Because this throw comes before the try, callers get this message directly and not
            // one wrapped in the generic handler error.
            if (document == null)
            {
                throw new CommandHandlerException(
                    string.Format("Handler for AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand - Document with id {0} does not exists",
                                  command.ApplyToDocument.Id), command);
            }

            try
            {
                // The document updates itself from the command before Save writes it. If Apply
                // throws, the save does not run.
                document.Apply(command);
                _documentCommandHandlerData.Save(document);
            }
            catch (Exception ex)
            {
                // Any exception from Apply or Save is rethrown in one wrapper with the command
                // attached.
                throw new CommandHandlerException("Error while executing handler for AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand", ex, command);
            }
        }
    }
}

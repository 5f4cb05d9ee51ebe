/*
 * Records the loaded-vehicle weight on an existing weighbridge inspection weighing workflow
 * document. Execute loads the document by the command's target id and casts it to the weighbridge
 * type. It throws when the cast result is null, and otherwise applies the command and hands the
 * document to the handler-data object for saving. Lookup, apply and save run once per call in that
 * fixed order.
 */
using System;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.InspectionWorkflowHandler
{
    public class AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleCommandHandler
        : IAddWeighbridgeInspectionWeighingWorkflowLoadedVehicleCommandHandler
    {
        private IInspectionWeighingWorkflowDocumentRepository _inspectionWeighingWorkflowDocumentRepository;
        private IInspectionWeighingWorkflowDocumentCommandHandlerData _documentCommandHandlerData;

        public AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleCommandHandler(
            IInspectionWeighingWorkflowDocumentRepository inspectionWeighingWorkflowDocumentRepository,
            IInspectionWeighingWorkflowDocumentCommandHandlerData documentCommandHandlerData)
        {
            _inspectionWeighingWorkflowDocumentRepository = inspectionWeighingWorkflowDocumentRepository;
            _documentCommandHandlerData = documentCommandHandlerData;
        }


        public void Execute(AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand command)
        {
            // GetById gives back the general document type, and the `as` cast yields null for
            // anything that is not a weighbridge document. That null is then handled like a
            // missing record.
            var document =
                _inspectionWeighingWorkflowDocumentRepository.GetById(command.ApplyToDocument.Id) as
                WeighbridgeInspectionWeighingWorkflowDocument;

            // This check is outside the try, so the not-found exception is not caught and wrapped
            // a second time below.
            if (document == null)
            {
                throw new CommandHandlerException(
                    string.Format("Handler for AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand - Document with id {0} does not exists",
                                  command.ApplyToDocument.Id), command);
            }

            try
            {
                // Save persists the state Apply leaves behind, so Apply has to run first. A throw
                // from Apply stops the call before Save.
                document.Apply(command);
                _documentCommandHandlerData.Save(document);
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, next to the command.
                throw new CommandHandlerException("Error while executing handler for AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand", ex, command);
            }
        }
    }
}

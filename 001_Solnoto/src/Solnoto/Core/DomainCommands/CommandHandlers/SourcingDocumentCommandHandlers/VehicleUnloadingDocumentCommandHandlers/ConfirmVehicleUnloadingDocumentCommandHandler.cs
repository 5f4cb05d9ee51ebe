/*
 * Confirms an existing vehicle unloading document by loading it via the command's document id,
 * applying the confirm command and saving it through the handler data service.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleUnloadingCommands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleUnloadingDocumentCommandHandlers
{
    public class ConfirmVehicleUnloadingDocumentCommandHandler : IConfirmVehicleUnloadingDocumentCommandHandler,ICommandHandler<ConfirmVehicleUnloadingDocumentCommand>
    {
        readonly IVehicleUnloadingDocumentRepository _vehicleUnloadingDocumentRepository;
        readonly IVehicleUnloadingDocumentCommandHandlerData _documentCommandHandlerData;

        public ConfirmVehicleUnloadingDocumentCommandHandler(IVehicleUnloadingDocumentRepository vehicleUnloadingDocumentRepository, IVehicleUnloadingDocumentCommandHandlerData documentCommandHandlerData)
        {
            _vehicleUnloadingDocumentRepository = vehicleUnloadingDocumentRepository;
            _documentCommandHandlerData = documentCommandHandlerData;
        }

        public void Execute(ConfirmVehicleUnloadingDocumentCommand command)
        {
            var doc = _vehicleUnloadingDocumentRepository.GetById(command.ApplyToDocument.Id);

            // The missing-document case throws before the try block, so it is reported with its
            // own message rather than caught and re-wrapped.
            if(doc == null)
                throw new CommandHandlerException(string.Format("Handler for ConfirmVehicleUnloadingDocumentCommand - Document with ID {0} does not exist exists", command.ApplyToDocument.Id)
                    ,command);

            // Apply changes the document first and Save stores it afterwards. If Apply throws,
            // Save is never called, and either failure is rethrown as a CommandHandlerException
            // carrying the command's type and ids.
            try
            {
                doc.Apply(command);
                _documentCommandHandlerData.Save(doc);
            }
            catch (Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for ConfirmVehicleUnloadingDocumentCommand",ex,command);
            }
        }
    }
}

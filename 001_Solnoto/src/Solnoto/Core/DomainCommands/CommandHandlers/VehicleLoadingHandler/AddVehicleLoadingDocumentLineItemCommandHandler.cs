/*
 * Adds a line item to an existing vehicle loading document. The document is fetched by the
 * command's document id, the line-item command is applied, and the updated document is saved
 * through the loading-document handler data service.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers;
using Solnoto.Core.Repository.Transactional;

namespace Solnoto.Core.DomainCommands.CommandHandlers.VehicleLoadingHandler
{
    public class AddVehicleLoadingDocumentLineItemCommandHandler :IAddVehicleLoadingDocumentLineItemCommandHandler, ICommandHandler<AddVehicleLoadingDocumentLineItemCommand>
    {

        private IVehicleLoadingDocumentRepository _vehicleLoadingDocumentRepository;
        /// <summary>
        /// Writes go through this service; the repository above is used only to read.
        /// </summary>
        private IVehicleLoadingDocumentCommandHandlerData _vehicleLoadingDocumentCommandHandlerData;

        public AddVehicleLoadingDocumentLineItemCommandHandler(IVehicleLoadingDocumentRepository vehicleLoadingDocumentRepository, IVehicleLoadingDocumentCommandHandlerData vehicleLoadingDocumentCommandHandlerData)
        {
            _vehicleLoadingDocumentRepository = vehicleLoadingDocumentRepository;
            _vehicleLoadingDocumentCommandHandlerData = vehicleLoadingDocumentCommandHandlerData;
        }

        public void Execute(AddVehicleLoadingDocumentLineItemCommand command)
        {
            var doc = _vehicleLoadingDocumentRepository.GetById(command.ApplyToDocument.Id);

            // Throws before the try when the id is unknown, so this not-found error is not
            // re-wrapped as a generic execution failure.
            if(doc == null)
                throw new CommandHandlerException(string.Format("Handler for AddVehicleLoadingDocumentLineItemCommand - Document with id {0} does not exists", command.ApplyToDocument.Id),command);

            // Save depends on Apply returning normally; any exception from either step is wrapped
            // with the command's type, document id and command id.
            try
            {
                doc.Apply(command);
                _vehicleLoadingDocumentCommandHandlerData.Save(doc);
            }
            catch(Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for AddVehicleLoadingDocumentLineItemCommand",ex,command);
            }
        }
    }
}

/*
 * Creates a vehicle loading document from a create command. If the command's document id is not
 * yet taken, a new VehicleLoadingDocument is built, populated by applying the command, and saved
 * through the handler data service.
 */
using System;
using Solnoto.Core.Commands;

using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands;
using Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers;
using Solnoto.Core.Repository.Transactional;

namespace Solnoto.Core.DomainCommands.CommandHandlers.VehicleLoadingHandler
{
    public class CreateVehicleLoadingDocumentCommandHandler : ICreateVehicleLoadingDocumentCommandHandler, ICommandHandler<CreateVehicleLoadingDocumentCommand>
    {

        private IVehicleLoadingDocumentRepository _vehicleLoadingDocumentRepository;
        private IVehicleLoadingDocumentCommandHandlerData _vehicleLoadingDocumentCommandHandlerData;

        public CreateVehicleLoadingDocumentCommandHandler(
            IVehicleLoadingDocumentRepository vehicleLoadingDocumentRepository,
            IVehicleLoadingDocumentCommandHandlerData vehicleLoadingDocumentCommandHandlerData)
        {
            _vehicleLoadingDocumentRepository = vehicleLoadingDocumentRepository;
            _vehicleLoadingDocumentCommandHandlerData = vehicleLoadingDocumentCommandHandlerData;
        }

        

        public void Execute(CreateVehicleLoadingDocumentCommand command)
        {
            
            // An id that already has a document returns quietly without an exception, so a
            // repeated create command changes nothing; the unloading-document create handler
            // throws in the same case.
            if (_vehicleLoadingDocumentRepository.GetById(command.ApplyToDocument.Id) != null)
                return;

            try
            {
                // Save is reached only when Apply succeeds; failures are rethrown as a
                // CommandHandlerException with the original inside.
                VehicleLoadingDocument doc = new VehicleLoadingDocument();
                doc.Apply(command);
                _vehicleLoadingDocumentCommandHandlerData.Save(doc);
            }
            catch (Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for CreateVehicleLoadingDocumentCommand", ex, command);
            }
        }
    }
}

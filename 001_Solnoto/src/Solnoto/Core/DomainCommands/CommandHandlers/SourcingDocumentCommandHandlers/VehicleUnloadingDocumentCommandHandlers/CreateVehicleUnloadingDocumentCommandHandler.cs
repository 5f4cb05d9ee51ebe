/*
 * Creates a vehicle unloading document. When no document has the command's document id, a new
 * VehicleUnloadingDocument is built, filled by applying the create command, and saved through the
 * handler data service.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleUnloadingCommands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleUnloadingDocumentCommandHandlers
{
    public class CreateVehicleUnloadingDocumentCommandHandler : ICreateVehicleUnloadingDocumentCommandHandler,ICommandHandler<CreateVehicleUnloadingDocumentCommand>
    {
        readonly IVehicleUnloadingDocumentRepository _vehicleUnloadingDocumentRepository;
        readonly IVehicleUnloadingDocumentCommandHandlerData _documentCommandHandlerData;

        public CreateVehicleUnloadingDocumentCommandHandler(IVehicleUnloadingDocumentRepository vehicleUnloadingDocumentRepository, IVehicleUnloadingDocumentCommandHandlerData documentCommandHandlerData)
        {
            _vehicleUnloadingDocumentRepository = vehicleUnloadingDocumentRepository;
            _documentCommandHandlerData = documentCommandHandlerData;
        }

        public void Execute(CreateVehicleUnloadingDocumentCommand command)
        {
            var doc = _vehicleUnloadingDocumentRepository.GetById(command.ApplyToDocument.Id);

            // The vehicle manifest and vehicle loading create handlers return silently when the id
            // is already taken, but this one throws. Sending the same create command twice
            // therefore makes the second call fail with a CommandHandlerException.
            if (doc != null)
                throw new CommandHandlerException(string.Format("Handler for CreateVehicleUnloadingDocumentCommand - Document wuth ID {0} already exists", command.ApplyToDocument.Id),command);

            try
            {
                // The document is saved only after Apply returns; an exception from the
                // constructor, Apply or Save is wrapped, with the original kept as InnerException.
                VehicleUnloadingDocument vehicleUnloadingDocument = new VehicleUnloadingDocument();
                vehicleUnloadingDocument.Apply(command);
                _documentCommandHandlerData.Save(vehicleUnloadingDocument);
            }
            catch(Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for CreateVehicleUnloadingDocumentCommand",ex,command);
            }
        }
    }
}

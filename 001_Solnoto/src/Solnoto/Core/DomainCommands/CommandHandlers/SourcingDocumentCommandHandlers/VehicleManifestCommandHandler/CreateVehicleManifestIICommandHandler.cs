/*
 * Creates a new vehicle manifest from a create command. If no manifest with the command's document
 * id exists yet, a fresh VehicleManifest is built, the command is applied to populate it, and it
 * is saved.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleManifestCommandHandler
{
    public class CreateVehicleManifestIICommandHandler : ICreateVehicleManifestIICommandHandler, ICommandHandler<CreateVehicleManifestIICommand>
    {
        readonly IVehicleManifestRepository _vehicleManifestRepository;
        readonly IVehicleManifestCommandHandlerData _vehicleManifestCommandHandlerData;

        public CreateVehicleManifestIICommandHandler(IVehicleManifestRepository vehicleManifestRepository, IVehicleManifestCommandHandlerData vehicleManifestCommandHandlerData)
        {
            _vehicleManifestRepository = vehicleManifestRepository;
            _vehicleManifestCommandHandlerData = vehicleManifestCommandHandlerData;
        }

        public void Execute(CreateVehicleManifestIICommand command)
        {
            // An id that already has a manifest makes the call return without error, so delivering
            // the same create command twice leaves the first manifest untouched by this handler.
            if(_vehicleManifestRepository.GetById(command.ApplyToDocument.Id) != null)
                return;

            try
            {
                // The new manifest is saved only after Apply succeeds; any failure is wrapped in a
                // CommandHandlerException.
                VehicleManifest vehicleManifest = new VehicleManifest();
                vehicleManifest.Apply(command);
                _vehicleManifestCommandHandlerData.Save(vehicleManifest);
            }
            catch(Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for CreateVehicleManifestIICommand",ex,command);
            }
        }
    }
}

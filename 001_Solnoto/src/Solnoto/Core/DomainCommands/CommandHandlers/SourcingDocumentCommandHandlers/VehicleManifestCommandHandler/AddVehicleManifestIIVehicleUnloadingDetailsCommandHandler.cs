/*
 * Loads the vehicle manifest named by the command's document id, applies the unloading-details
 * command to it and saves it through the handler data service. The flow matches the loading-batch
 * handler and differs only in the command type.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleManifestCommandHandler
{
    public class AddVehicleManifestIIVehicleUnLoadingDetailsCommandHandler : IAddVehicleManifestIIVehicleUnloadingDetailsCommandHandler, ICommandHandler<AddVehicleManifestIIVehicleUnLoadingDetailsCommand>
    {
        readonly IVehicleManifestRepository _vehicleManifestRepository;
        readonly IVehicleManifestCommandHandlerData _vehicleManifestCommandHandlerData;

        public AddVehicleManifestIIVehicleUnLoadingDetailsCommandHandler(IVehicleManifestRepository vehicleManifestRepository, IVehicleManifestCommandHandlerData vehicleManifestCommandHandlerData)
        {
            _vehicleManifestRepository = vehicleManifestRepository;
            _vehicleManifestCommandHandlerData = vehicleManifestCommandHandlerData;
        }
        public void Execute(AddVehicleManifestIIVehicleUnLoadingDetailsCommand command)
        {
            var vManifest = _vehicleManifestRepository.GetById(command.ApplyToDocument.Id);

            // Not-found is thrown outside the try, so it is not caught and re-wrapped as a generic
            // execution error; the message carries the requested id.
            if(vManifest == null)
                throw new CommandHandlerException(string.Format("Handler for AddVehicleManifestIIVehicleUnLoadingDetailsCommand - Document with Id {0} does not exist",command.ApplyToDocument.Id),command);

            // Apply must succeed before Save is called; a failure in either step is wrapped with
            // the command's type and ids for the caller.
            try
            {
                vManifest.Apply(command);
                _vehicleManifestCommandHandlerData.Save(vManifest);
            }
            catch(Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for AddVehicleManifestIIVehicleUnLoadingDetailsCommand",ex,command);
            }
        }
    }
}

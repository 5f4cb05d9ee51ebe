/*
 * Confirms an existing vehicle manifest. It is fetched by the command's document id, the
 * ConfirmVehicleManifestCommand is applied, and the changed manifest is saved via the handler data
 * service.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleManifestCommandHandler
{
    public class ConfirmVehicleManifestIICommandHandler : IConfirmVehicleManifestIICommandHandler, ICommandHandler<ConfirmVehicleManifestCommand>
    {
        readonly IVehicleManifestRepository _vehicleManifestRepository;
        readonly IVehicleManifestCommandHandlerData _vehicleManifestCommandHandlerData;

        public ConfirmVehicleManifestIICommandHandler(IVehicleManifestRepository vehicleManifestRepository, IVehicleManifestCommandHandlerData vehicleManifestCommandHandlerData)
        {
            _vehicleManifestRepository = vehicleManifestRepository;
            _vehicleManifestCommandHandlerData = vehicleManifestCommandHandlerData;
        }
        public void Execute(ConfirmVehicleManifestCommand command)
        {
            var vehicleManifest = _vehicleManifestRepository.GetById(command.ApplyToDocument.Id);

            // A missing document is an error here, while the manifest create handler treats an
            // existing one as a silent no-op; this throw sits outside the try, so the catch does
            // not wrap it.
            if(vehicleManifest == null)
                throw new CommandHandlerException(string.Format("Handler for ConfirmVehicleManifestIICommand - Document with id {0} does not exists",command.ApplyToDocument.Id),command);
            
            // If Apply throws, Save is skipped; either failure surfaces as a
            // CommandHandlerException holding the original.
            try
            {
                vehicleManifest.Apply(command);
                _vehicleManifestCommandHandlerData.Save(vehicleManifest);
            }
            catch (Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for ConfirmVehicleManifestIICommand",ex,command);
            }
        }
    }
}

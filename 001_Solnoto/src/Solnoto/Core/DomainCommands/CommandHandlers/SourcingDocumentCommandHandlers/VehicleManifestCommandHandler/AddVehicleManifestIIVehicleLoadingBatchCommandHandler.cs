/*
 * Applies a loading-batch command to an existing vehicle manifest and persists it. The manifest is
 * loaded by the command's document id, the command is applied to it, and the result is saved
 * through the handler data service.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleManifestCommandHandler
{
    public class AddVehicleManifestIIVehicleLoadingBatchCommandHandler : IAddVehicleManifestIIVehicleLoadingBatchCommandHandler,ICommandHandler<AddVehicleManifestIIVehicleLoadingBatchCommand>
    {
        readonly IVehicleManifestRepository _vehicleManifestRepository;
        readonly IVehicleManifestCommandHandlerData _vehicleManifestCommandHandlerData;

        public AddVehicleManifestIIVehicleLoadingBatchCommandHandler(IVehicleManifestRepository vehicleManifestRepository, IVehicleManifestCommandHandlerData vehicleManifestCommandHandlerData)
        {
            _vehicleManifestRepository = vehicleManifestRepository;
            _vehicleManifestCommandHandlerData = vehicleManifestCommandHandlerData;
        }
        public void Execute(AddVehicleManifestIIVehicleLoadingBatchCommand command)
        {
            var vManifest = _vehicleManifestRepository.GetById(command.ApplyToDocument.Id);

            // A missing manifest is reported before the try block, so this exception reaches the
            // caller directly instead of being wrapped a second time by the catch below.
            if(vManifest == null)
                throw new CommandHandlerException(string.Format("Handler for AddVehicleManifestIIVehicleLoadingBatchCommand - Document with id {0} does not exists",command.ApplyToDocument.Id),command);
            
            // Save runs only if Apply returns; any exception from either is rethrown as a
            // CommandHandlerException with the original as InnerException.
            try
            {
                vManifest.Apply(command);
                _vehicleManifestCommandHandlerData.Save(vManifest);
            }
            catch(Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for AddVehicleManifestIIVehicleLoadingBatchCommand",ex,command);
            }
        }
    }
}

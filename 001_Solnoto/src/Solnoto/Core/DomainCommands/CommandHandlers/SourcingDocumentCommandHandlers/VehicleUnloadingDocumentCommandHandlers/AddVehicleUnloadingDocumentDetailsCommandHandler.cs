/*
 * Adds details to an existing vehicle unloading document. The document is read by the command's
 * document id, the details command is applied to it, and the result is saved through the
 * unloading-document handler data service.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleUnloadingCommands;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleUnloadingDocumentCommandHandlers
{
    public class AddVehicleUnloadingDocumentDetailsCommandHandler : IAddVehicleUnloadingDocumentDetailsCommandHandler, ICommandHandler<AddVehicleUnloadingDocumentDetailsCommand>
    {
        readonly IVehicleUnloadingDocumentRepository _vehicleUnloadingDocumentRepository;
        /// <summary>
        /// Persists the changed document; reads go through the repository field instead.
        /// </summary>
        readonly IVehicleUnloadingDocumentCommandHandlerData _documentCommandHandlerData;

        public AddVehicleUnloadingDocumentDetailsCommandHandler(IVehicleUnloadingDocumentRepository vehicleUnloadingDocumentRepository, IVehicleUnloadingDocumentCommandHandlerData documentCommandHandlerData)
        {
            _vehicleUnloadingDocumentRepository = vehicleUnloadingDocumentRepository;
            _documentCommandHandlerData = documentCommandHandlerData;
        }

        public void Execute(AddVehicleUnloadingDocumentDetailsCommand command)
        {
            var doc = _vehicleUnloadingDocumentRepository.GetById(command.ApplyToDocument.Id);

            // A missing document leaves nothing to change, so a CommandHandlerException naming the
            // id is thrown; it sits outside the try and reaches the caller unwrapped.
            if(doc == null)
                throw new CommandHandlerException(string.Format("Handler for AddVehicleUnloadingDocumentDetailsCommand - Document with ID {0} does not exist", command.ApplyToDocument.Id),command);

            // Save runs only when Apply succeeds; any failure in either is wrapped, with the
            // original kept as InnerException.
            try
            {
                doc.Apply(command);
                _documentCommandHandlerData.Save(doc);
            }
            catch(Exception ex)
            {
                throw new CommandHandlerException("Error while executing handler for AddVehicleUnloadingDocumentDetailsCommand",ex,command);
            }
        }
    }
}

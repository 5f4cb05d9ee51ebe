/*
 * Three handlers for a vehicle manifest's weighbridge weighing workflow: one creates the workflow
 * on a manifest, and two add its loaded and unloaded weights. Each loads the manifest by the
 * command's document id and throws a CommandHandlerException if it is missing. Each then applies
 * the command to the manifest and saves it through the handler data service. They share no state;
 * each holds only its own repository and data service. None of the handlers checks which of the
 * three commands came first, so any such rule is not enforced at this level.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;

namespace Solnoto.Core.DomainCommands.CommandHandlers.SourcingDocumentCommandHandlers.VehicleManifestCommandHandler
{
   public class CreateVehicleManifestWeighbridgeWeighingWorkflowCommandHandler : ICreateVehicleManifestWeighbridgeWeighingWorkflowCommandHandler, ICommandHandler<CreateVehicleManifestWeighbridgeWeighingWorkflowCommand>
    {
       /// <summary>
       /// Used only to read the manifest; writes go through the handler data service in the field
       /// below.
       /// </summary>
       readonly IVehicleManifestRepository _vehicleManifestRepository;
       readonly IVehicleManifestCommandHandlerData _vehicleManifestCommandHandlerData;

       public CreateVehicleManifestWeighbridgeWeighingWorkflowCommandHandler(IVehicleManifestRepository vehicleManifestRepository, IVehicleManifestCommandHandlerData vehicleManifestCommandHandlerData)
       {
           _vehicleManifestRepository = vehicleManifestRepository;
           _vehicleManifestCommandHandlerData = vehicleManifestCommandHandlerData;
       }
       public void Execute(CreateVehicleManifestWeighbridgeWeighingWorkflowCommand command)
       {
           var vehicleManifest = _vehicleManifestRepository.GetById(command.ApplyToDocument.Id);

           // Workflow creation needs an existing manifest, unlike manifest creation; the not-found
           // throw sits outside the try, so it is not re-wrapped.
           if(vehicleManifest == null)
               throw new CommandHandlerException(string.Format("Handler for CreateVehicleManifestWeighbridgeWeighingWorkflowCommand - Document with id {0} does not exists",command.ApplyToDocument.Id),command);
           
           // Save follows Apply, so a failed Apply persists nothing through this handler; either
           // step's exception becomes the inner exception.
           try
           {
               vehicleManifest.Apply(command);
               _vehicleManifestCommandHandlerData.Save(vehicleManifest);
           }
           catch (Exception ex)
           {
               throw new CommandHandlerException("Error while executing handler for CreateVehicleManifestWeighbridgeWeighingWorkflowCommand",ex,command);
           }
       }
   }

   /// <summary>
   /// Records the loaded weight on the manifest's weighbridge workflow, using the same load, check,
   /// apply and save sequence as the handler above.
   /// </summary>
   public class AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommandHandler : IAddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommandHandler, ICommandHandler<AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand>
   {
       readonly IVehicleManifestRepository _vehicleManifestRepository;
       readonly IVehicleManifestCommandHandlerData _vehicleManifestCommandHandlerData;

       public AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommandHandler(IVehicleManifestRepository vehicleManifestRepository, IVehicleManifestCommandHandlerData vehicleManifestCommandHandlerData)
       {
           _vehicleManifestRepository = vehicleManifestRepository;
           _vehicleManifestCommandHandlerData = vehicleManifestCommandHandlerData;
       }
       public void Execute(AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand command)
       {
           var vehicleManifest = _vehicleManifestRepository.GetById(command.ApplyToDocument.Id);

           // A missing manifest yields a CommandHandlerException whose DocumentId is the requested
           // id, which lets the caller log which manifest was absent.
           if(vehicleManifest == null)
               throw new CommandHandlerException(string.Format("Handler for AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand - Document with id {0} does not exists",command.ApplyToDocument.Id),command);

           // Exceptions from Apply or Save are caught and rethrown with this command's type and
           // ids attached.
           try
           {
               vehicleManifest.Apply(command);
               _vehicleManifestCommandHandlerData.Save(vehicleManifest);
           }
           catch (Exception ex)
           {
               throw new CommandHandlerException("Error while executing handler for AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand",ex,command);
           }
       }
   }

   /// <summary>
   /// Records the unloaded weight; apart from the command type, it follows the loaded-weight
   /// handler step for step.
   /// </summary>
   public class AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommandHandler : IAddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommandHandler, ICommandHandler<AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommand>
   {
       readonly IVehicleManifestRepository _vehicleManifestRepository;
       readonly IVehicleManifestCommandHandlerData _vehicleManifestCommandHandlerData;

       public AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommandHandler(IVehicleManifestRepository vehicleManifestRepository, IVehicleManifestCommandHandlerData vehicleManifestCommandHandlerData)
       {
           _vehicleManifestRepository = vehicleManifestRepository;
           _vehicleManifestCommandHandlerData = vehicleManifestCommandHandlerData;
       }
       public void Execute(AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommand command)
       {
           var vehicleManifest = _vehicleManifestRepository.GetById(command.ApplyToDocument.Id);

           // Thrown before the try, so callers see this not-found message rather than the generic
           // execution error.
           if(vehicleManifest == null)
               throw new CommandHandlerException(string.Format("Handler for AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommand - Document with id {0} does not exists", command.ApplyToDocument.Id), command);

           // As above, Save is reached only when Apply returns normally.
           try
           {
               vehicleManifest.Apply(command);
               _vehicleManifestCommandHandlerData.Save(vehicleManifest);
           }
           catch (Exception ex)
           {
               throw new CommandHandlerException("Error while executing handler for AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommand",ex,command);
           }
       }
   }
}

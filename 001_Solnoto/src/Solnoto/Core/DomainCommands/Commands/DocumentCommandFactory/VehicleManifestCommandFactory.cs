/*
 * Builds the commands that create and advance a vehicle manifest document, checking the inputs and
 * stamping each command with an id, a generation time, the user and cost centre, and an execution
 * order. Create starts a new manifest at order 1. Every later method takes the current
 * VehicleManifest and numbers its command one past the manifest's last executed order, so each
 * command must be applied before the next is built. Weighing steps are handed to a weighbridge or
 * flatbed workflow factory. The command that factory returns is wrapped in a manifest-level
 * command as its DelegatedCommand.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Services.MasterData;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Newtonsoft.Json;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands;




namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    /// <summary>
    /// Holds no state beyond the three injected collaborators, so one instance can build commands
    /// for any number of manifests.
    /// </summary>
    public class VehicleManifestCommandFactory : IVehicleManifestCommandFactory
    {
        /// <summary>
        /// Resolves the hub and transporter references passed to Create; Create refuses a manifest
        /// when either reference cannot be resolved.
        /// </summary>
        private readonly IMasterDataLookupService _masterDataLookupService;
        /// <summary>
        /// Builds the inner commands for the weighbridge weighing workflow.
        /// CreateWeighbridgeWorkflow, the two weight methods, AddWeighbridgeContainerInfo and
        /// ConfirmWeighbrigeWorkflow all wrap what it returns.
        /// </summary>
        private readonly IWeighbridgeInspectionWeighingWorkflowCommandFactory _weighbridgeInspectionWeighingWorkflowCommandFactory;
        /// <summary>
        /// Builds the inner commands for the flatbed weighing workflow, used by
        /// CreateFlatbedWorkflow, AddFlatbedLineItem and ConfirmFlatbed.
        /// </summary>
        private readonly IFlatbedInspectionWeighingWorkflowDocumentCommandFactory _flatbedInspectionWeighingWorkflowDocumentCommandFactory;

        public VehicleManifestCommandFactory(IMasterDataLookupService masterDataLookupService,
                                             IWeighbridgeInspectionWeighingWorkflowCommandFactory inspectionWeighingWorkflowCommandFactory,
                                             IFlatbedInspectionWeighingWorkflowDocumentCommandFactory flatbedInspectionWeighingWorkflowDocumentCommandFactory)
        {
            _masterDataLookupService = masterDataLookupService;
            _weighbridgeInspectionWeighingWorkflowCommandFactory = inspectionWeighingWorkflowCommandFactory;
            _flatbedInspectionWeighingWorkflowDocumentCommandFactory = flatbedInspectionWeighingWorkflowDocumentCommandFactory;
        }

        /// <summary>
        /// Produces the first command of a brand-new manifest, so it needs no existing document. A
        /// fresh document id is generated here, and every later command for this manifest must
        /// target that id through ApplyToDocument.
        /// </summary>
        public CreateVehicleManifestIICommand Create(CommonCommandCreationInfo commandCreationInfo, TransporterRef transporter, CostCentreRef hubReceivedAt, double? longitude, double? lattitude)
        {
            // The lookup result is cast to Hub, so this check fails both when nothing is found and
            // when the cost centre is not a hub. Guid.Empty stands in the exception because no
            // document id exists yet.
            var hubReceivedAtByLookUp = _masterDataLookupService.GetEntity(hubReceivedAt) as Hub;
            if (hubReceivedAtByLookUp == null)
                throw new DocumentCommandFactoryException(CommandType.CreateVehicleManifestII, Guid.Empty, "Vehicle manifest must have a valid hub received at");

            // The transporter must resolve too, but the command stores the reference that was
            // passed in, not the looked-up entity.
            var transporterByLookUp = _masterDataLookupService.GetTransporter(transporter);
            if (transporterByLookUp == null)
                throw new DocumentCommandFactoryException(CommandType.CreateVehicleManifestII, Guid.Empty, "Vehicle manifest must have a transporter");

            // The same hub reference serves as both issuer cost centre and received-at hub. The
            // issuer gets the caller's instance, and HubReceivedAt gets a separate copy made by
            // Clone.
            var command = new CreateVehicleManifestIICommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = new DocumentRef(Guid.NewGuid(), Solnoto.Core.Domain.Transactional.DocumentType.VehicleManifest),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = 1,//This should always be 1 since its the first command in the document
                CommandGeneratedByUser = commandCreationInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandCreationInfo.GeneratedByCostCentre,
                DocumentDateIssued = DateTime.UtcNow,
                DocumentReference = commandCreationInfo.DocumentReference,
                Transporter = transporter,
                DocumentIssuerCostCentre = hubReceivedAt,
                HubReceivedAt = Clone(hubReceivedAt),
                DocIssuerUser = commandCreationInfo.GeneratedByUser,
                DocumentIssuerRoute = commandCreationInfo.GeneratedOnRoute,
            };

            // Coordinates are kept only as a pair. If either longitude or latitude is missing,
            // both stay at the command's defaults, even when the other one was supplied.
            if (!longitude.HasValue || !lattitude.HasValue) return command;

            command.Longitude = longitude;
            command.Latitude = lattitude;
            return command;
        }

        /// <summary>
        /// Makes an independent CostCentreRef by round-tripping it through JSON with Newtonsoft.
        /// Only state that survives serialization carries over into the copy.
        /// </summary>
        private CostCentreRef Clone(CostCentreRef hubReceivedAt)
        {
            var d = JsonConvert.SerializeObject(hubReceivedAt);
            return JsonConvert.DeserializeObject<CostCentreRef>(d);
        }

        /// <summary>
        /// Attaches the field acquisition batches from a confirmed vehicle loading document to the
        /// manifest. Any other loading status throws, naming the manifest's id.
        /// </summary>
        public AddVehicleManifestIIVehicleLoadingBatchCommand AddVehicleLoadingBatch(VehicleManifest document, CommonCommandInfo commandInfo, VehicleLoadingDocument vehicleLoadingDocument)
        {
            if (vehicleLoadingDocument.Status != VehicleLoadingDocumentStatus.Confirmed)
                throw new DocumentCommandFactoryException(CommandType.AddVehicleManifestIIVehicleLoadingBatch, document.Id,
                    "Vehicle loading document has to be confirmed");

            // Id stays Guid.Empty. Line items and commodity batches are assigned directly from the
            // loading document's BatchedFieldAcquisitionBatches, and ParentDocument points back to
            // that loading document.
            var loadingBatch = new BatchedBatch
            {
                Id = Guid.Empty,
                ParentDocument = vehicleLoadingDocument.GetDocumentRef(),
                LineItems = vehicleLoadingDocument.BatchedFieldAcquisitionBatches.LineItems,
                CommodityBatches = vehicleLoadingDocument.BatchedFieldAcquisitionBatches.CommodityBatches,
            };

            // The execution order follows the manifest: if LastDocumentCommandExecutedOrder is 3,
            // this command gets 4. Two commands built from the same manifest state would both get
            // 4.
            var command = new AddVehicleManifestIIVehicleLoadingBatchCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                VehicleLoadingBatch = loadingBatch,    
                VehicleLoadingDocument = vehicleLoadingDocument.GetDocumentRef()
            };

            return command;
        }

        /// <summary>
        /// Records unloading details from a confirmed vehicle unloading document. Any other status
        /// throws.
        /// </summary>
        public AddVehicleManifestIIVehicleUnLoadingDetailsCommand AddVehicleUnLoadingDetails(VehicleManifest document, CommonCommandInfo commandInfo,
            VehicleUnloadingDocument vehicleUnLoadingDocument)
        {
            if (vehicleUnLoadingDocument.Status != VehicleUnloadingDocumentStatus.Confirmed)
                throw new DocumentCommandFactoryException(CommandType.AddVehicleManifestIIVehicleUnLoadingDetails, document.Id,
                    "Vehicle unloading document has to be confirmed");

            // Transporter, grade and unloaded weight come from the unloading document rather than
            // from the manifest, and the unloading document's reference is kept alongside them.
            var command = new AddVehicleManifestIIVehicleUnLoadingDetailsCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                Transporter = vehicleUnLoadingDocument.Transporter,
                Grade = vehicleUnLoadingDocument.Grade,
                UnloadedWeight = vehicleUnLoadingDocument.UnloadedWeight,
                VehicleUnLoadingDocument = vehicleUnLoadingDocument.GetDocumentRef()
            };

            return command;
        }

        /// <summary>
        /// Starts a weighbridge weighing workflow for the manifest. The manifest's own reference is
        /// passed in as the workflow's parent, and the manifest's batched loading documents are
        /// passed in as its contents.
        /// </summary>
        public CreateVehicleManifestWeighbridgeWeighingWorkflowCommand CreateWeighbridgeWorkflow(VehicleManifest document, CommonCommandInfo commandInfo)
        {
            // The inner command needs creation info rather than CommonCommandInfo, so one is built
            // here from the caller's user and cost centre. It uses a fixed document reference text
            // and an empty route.
            var creationInfo = new CommonCommandCreationInfo
            {
                DocumentReference = "Vehicle manifest WeighBreidge Weigh",
                GeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                GeneratedByUser = commandInfo.GeneratedByUser,
                GeneratedOnRoute = RouteRef.CreateEmpty()
            };

            // The inspection type marks this as hub reception weighing by weighbridge. No
            // acquisition details exist at this stage, so an empty set is supplied.
            var command = _weighbridgeInspectionWeighingWorkflowCommandFactory.Create(creationInfo,
                    InspectionType.HubReceptionWeighing_Weighbridge,
                    document.Transporter,
                    document.GetDocumentRef(),
                    document.BatchedVehicleLoadingDocuments,
                    AcquisitionDetails.EmptyAcquisitionDetails());


            // The outer command only carries the workflow command. Its order is still counted on
            // the manifest, not on the workflow document.
            return new CreateVehicleManifestWeighbridgeWeighingWorkflowCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = command
            };
        }

        /// <summary>
        /// Adds the loaded vehicle weight to the manifest's weighbridge workflow, which must
        /// already exist from CreateWeighbridgeWorkflow.
        /// </summary>
        public AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand AddWeighbridgeLoadedWeight(VehicleManifest document, CommonCommandInfo commandinfo, CommodityUnitOfMeasure loadedWeight)
        {
            // The cast yields null both when no workflow document is attached and when the
            // attached one is a flatbed workflow, and either case throws.
            var weighingWorkflowDoc = document.InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument;
            if(weighingWorkflowDoc == null)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo, document.Id,
                    "Vehicle manifest must have a valid weighing workflow document");

            // The inner command is built against the workflow document itself, so its numbering
            // comes from the weighbridge factory, not from the manifest.
            var command = _weighbridgeInspectionWeighingWorkflowCommandFactory
                .LoadedVehicleWeight(weighingWorkflowDoc, commandinfo, loadedWeight);

            // Wraps the loaded-weight command so that it is applied through the manifest at the
            // manifest's next order.
            return new AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandinfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandinfo.GeneratedByCostCentre,
                DelegatedCommand = command
            };
        }

        /// <summary>
        /// Adds the unloaded vehicle weight. It follows the same check, delegate and wrap steps as
        /// AddWeighbridgeLoadedWeight.
        /// </summary>
        public AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommand AddweighbridgeUnloadedWeight(VehicleManifest document, CommonCommandInfo commandInfo, CommodityUnitOfMeasure unloadedWeight)
        {
            // Throws unless the manifest holds a weighbridge workflow document.
            var weighingworkflowdoc = document.InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument;
            if (weighingworkflowdoc == null)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo, document.Id,
                    "Vehicle manifest must have a valid weighing workflow document");

            var command = _weighbridgeInspectionWeighingWorkflowCommandFactory
                .UnloadedVehicleWeight(weighingworkflowdoc, commandInfo, unloadedWeight);

            return new AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = command
            };
        }

        /// <summary>
        /// Adds container details and the harvest date to the weighbridge workflow. The harvest
        /// date is passed through unchanged.
        /// </summary>
        public AddVehicleManifestWeighbridgeWorkflowContainerInfoCommand AddWeighbridgeContainerInfo(VehicleManifest document, CommonCommandInfo commandInfo, ContainerInfo containerInfo, DateTime harvestDate)
        {
            // The same weighbridge workflow check applies as in the weight methods.
            var weighingworkflowdoc = document.InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument;
            if (weighingworkflowdoc == null)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo, document.Id,
                    "Vehicle manifest must have a valid weighing workflow document");

            // Each call builds a new grade reference with newly generated ids and passes it to the
            // inner command as the commodity grade.
            var commodityGrade = new CommodityGradeRef(Guid.NewGuid(), "Test", Guid.NewGuid(), "Test");

            // The container info, grade and harvest date all go to the weighbridge factory, which
            // builds the command for the workflow document.
            var command = _weighbridgeInspectionWeighingWorkflowCommandFactory
                .ContainerInfo(weighingworkflowdoc, commandInfo, containerInfo, commodityGrade, harvestDate);

            return new AddVehicleManifestWeighbridgeWorkflowContainerInfoCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = command
            };
        }

        /// <summary>
        /// Confirms the weighbridge workflow through the manifest. The inner confirm command comes
        /// from the weighbridge factory.
        /// </summary>
        public ConfirmVehicleManifestWeighbridgeWorkflowCommand ConfirmWeighbrigeWorkflow(VehicleManifest document, CommonCommandInfo commandInfo)
        {
            // The confirm step throws unless a weighbridge workflow document is attached.
            var weighingworkflowdoc = document.InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument;
            if (weighingworkflowdoc == null)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo, document.Id,
                    "Vehicle manifest must have a valid weighing workflow document");

            // Whatever the weighbridge factory requires before confirming is left to that factory.
            var command = _weighbridgeInspectionWeighingWorkflowCommandFactory.Confirm(weighingworkflowdoc, commandInfo);

            return new ConfirmVehicleManifestWeighbridgeWorkflowCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = command
            };
        }

        /// <summary>
        /// Starts a flatbed weighing workflow with the manifest as parent and its batched loading
        /// documents as contents, much like CreateWeighbridgeWorkflow.
        /// </summary>
        public CreateVehicleManifestFlatbedWeighingWorkflowCommand CreateFlatbedWorkflow(VehicleManifest document, CommonCommandInfo commandInfo)
        {
            // Only the reference, cost centre and user are filled in, so the route stays at its
            // default.
            var creationInfo = new CommonCommandCreationInfo
            {
                DocumentReference = "Vehicle Manifest Flatbed Weigh",
                GeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                GeneratedByUser = commandInfo.GeneratedByUser
            };

            // The argument order differs from the weighbridge factory: the parent reference comes
            // before the inspection type, and no transporter is passed.
            var command = _flatbedInspectionWeighingWorkflowDocumentCommandFactory.Create
            (
              creationInfo,
              document.GetDocumentRef(),
              InspectionType.HubReceptionWeighing_Flatbed,
              document.BatchedVehicleLoadingDocuments,
              AcquisitionDetails.EmptyAcquisitionDetails()
            );

            // The outer command is numbered on the manifest in the same way as every other
            // follow-up command.
            return new CreateVehicleManifestFlatbedWeighingWorkflowCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = command
            };
        }

        /// <summary>
        /// Adds one weighed line to the flatbed workflow. Acquisition details, container, grade,
        /// unit of measure and harvest date all go to the flatbed factory.
        /// </summary>
        public VehicleManifestFlatbedWeighingWorkflowAddLineItemCommand AddFlatbedLineItem(VehicleManifest document,
                                                                                           CommonCommandInfo commandInfo,
                                                                                           AcquisitionDetails acquisitionDetails,
                                                                                           ContainerInfo containerInfo,
                                                                                           CommodityGradeRef commodityGrade,
                                                                                           CommodityUnitOfMeasure uom,
                                                                                           DateTime harvestDate)
        {
            // The workflow document is taken with an as-cast to the flatbed type and passed on as
            // it is.
            var flatbedWorkflowDoc = document.InspectionWorkflowDocument as FlatbedInspectionWeighingWorkflowDocument;

            // The flatbed factory builds the line-item command for the workflow document.
            var command = _flatbedInspectionWeighingWorkflowDocumentCommandFactory.AddLineItemCommand(flatbedWorkflowDoc, commandInfo, uom, commodityGrade, acquisitionDetails, containerInfo, harvestDate);

            return new VehicleManifestFlatbedWeighingWorkflowAddLineItemCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = command
            };
        }

        /// <summary>
        /// Confirms the flatbed workflow through the manifest. The inner confirm command comes from
        /// the flatbed factory.
        /// </summary>
        public VehicleManifestConfirmFlatbedWeighingWorkflowCommand ConfirmFlatbed(VehicleManifest document, CommonCommandInfo commandInfo)
        {
            // The flatbed workflow document is taken with an as-cast and handed to the flatbed
            // factory.
            var flatBedWorkflowDoc = document.InspectionWorkflowDocument as FlatbedInspectionWeighingWorkflowDocument;

            var command = _flatbedInspectionWeighingWorkflowDocumentCommandFactory.ConfirmCommand(flatBedWorkflowDoc, commandInfo);

            return new VehicleManifestConfirmFlatbedWeighingWorkflowCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = document.GetDocumentRef(),
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                CommandGeneratedByUser = commandInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                DelegatedCommand = command
            };
        }

        /// <summary>
        /// Confirms the manifest itself. No loading, unloading or workflow state is checked here,
        /// so the order of calls is left to the caller.
        /// </summary>
        public ConfirmVehicleManifestCommand Confirm(VehicleManifest document, CommonCommandInfo commonCommandInfo)
        {
            // Carries only the common command fields, numbered one past the manifest's last
            // executed order.
            var command = new ConfirmVehicleManifestCommand()
             {
                 CommandId = Guid.NewGuid(),
                 ApplyToDocument = document.GetDocumentRef(),
                 CommandGenerationTick = DateTime.UtcNow.Ticks,
                 DocumentCommandExecutionOrder = document.LastDocumentCommandExecutedOrder + 1,
                 CommandGeneratedByUser = commonCommandInfo.GeneratedByUser,
                 CommandGeneratedByCostCentre = commonCommandInfo.GeneratedByCostCentre,
             };

            return command;
        }
    }
}

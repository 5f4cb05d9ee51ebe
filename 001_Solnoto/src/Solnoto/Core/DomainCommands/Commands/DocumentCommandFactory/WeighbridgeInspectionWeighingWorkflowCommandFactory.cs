/*
 * Builds the commands for a weighbridge inspection weighing workflow: creating the document,
 * recording the loaded and unloaded vehicle weights, adding container info and confirming. Create
 * checks the transporter and supplier against master data and accepts only two inspection types,
 * each tied to one concrete commodity batch type and its parent document. The later methods act on
 * an existing WeighbridgeInspectionWeighingWorkflowDocument and number their command one past its
 * LastDocumentCommandExecutedOrder. The unloaded weight is accepted only after a loaded weight has
 * been recorded, and confirming needs both weights to be nonzero. Failures throw
 * DocumentCommandFactoryException, except for one plain Exception raised for an unknown supplier
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Commands;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Services.MasterData;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    /// <summary>
    /// Holds no state of its own besides the lookup service, so its methods depend only on their
    /// arguments and the documents passed in.
    /// </summary>
    public class WeighbridgeInspectionWeighingWorkflowCommandFactory : IWeighbridgeInspectionWeighingWorkflowCommandFactory
    {
        /// <summary>
        /// Resolves transporters, suppliers and container types during validation.
        /// </summary>
        private readonly IMasterDataLookupService _masterDataLookupService;

        public WeighbridgeInspectionWeighingWorkflowCommandFactory(IMasterDataLookupService masterDataLookupService)
        {
            _masterDataLookupService = masterDataLookupService;
        }

        /// <summary>
        /// Runs its checks in a fixed order: transporter, then supplier, then inspection type, then
        /// the batch's shape. The first failure throws. It may set the batch's Id on the caller's
        /// object before building the command.
        /// </summary>
        public CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand Create(
            CommonCommandCreationInfo commandCreationInfo,
            InspectionType inspectionType,
            TransporterRef transporter,
            DocumentRef parentDocument,
            CommodityBatch batchSubmittedForInspection,
            AcquisitionDetails acquisitionDetails)
        {
            // The lookup runs for every transporter reference, but its result is enforced only for
            // references of type Lookup.
            var validTransporter = _masterDataLookupService.GetTransporter(transporter);

            // A reference of any other TransporterRefType passes even when the lookup returns
            // null.
            if (transporter.TransporterRefType == TransporterRefType.Lookup && validTransporter == null)
            {
                throw new DocumentCommandFactoryException(CommandType.WBINSP_CreateWeighbridgeInspectionWeighingWorkflowDocument, Guid.Empty, "Weighbridge Inspection Document must have a valid transporter reference");
            }

            object supplierResponse = null;
            // Only Farmer and Cooperative suppliers are resolved. Any other supplier type is
            // allowed only when the acquisition details are empty, and then supplierResponse stays
            // null.
            switch (acquisitionDetails.SupplierType)
            {
                case SupplierType.Farmer:
                    supplierResponse = _masterDataLookupService.GetSupplier<FarmerRef>(acquisitionDetails);
                    break;
                case SupplierType.Cooperative:
                    supplierResponse = _masterDataLookupService.GetSupplier<CooperativeRef>(acquisitionDetails);
                    break;
                default:
                    // This throws a plain Exception, not a DocumentCommandFactoryException, so
                    // callers that catch only the factory exception will not catch it.
                    if (!acquisitionDetails.IsEmpty()) throw new Exception("Invalid supplier type in acquisition details for Hub Acquisition Document");
                    break;
            }

            // Non-empty acquisition details must resolve to a supplier. Empty details skip this
            // check.
            if (!acquisitionDetails.IsEmpty() && supplierResponse == null)
            {
                throw new DocumentCommandFactoryException(CommandType.WBINSP_CreateWeighbridgeInspectionWeighingWorkflowDocument, Guid.Empty, "Weighbridge Inspection Document must have a valid supplier reference");
            }


            // These two values are the only inspection types the factory accepts.
            List<InspectionType> inspectionTypes = new List<InspectionType>()
            {
                InspectionType.HubAcquisitionWeighing_Weighbridge,
                InspectionType.HubReceptionWeighing_Weighbridge
            };

            if (inspectionTypes.Contains(inspectionType) == false)
            {
                ThrowCreateExc("Invalid inspection type");
            }

            if (inspectionType == InspectionType.HubAcquisitionWeighing_Weighbridge)
            {
                // The check compares exact runtime types, so a subclass of OwnerBatch is rejected
                // as well.
                if (typeof(OwnerBatch) != batchSubmittedForInspection.GetType())
                {
                    ThrowCreateExc($"Inspection type {inspectionType} requires a commodity batch of type Ownerbatch");
                }

                var ownerBatch = batchSubmittedForInspection as OwnerBatch;

                // The batch's acquisition details must equal the ones passed in, as decided by
                // their Equals. Missing details on the batch are rejected.
                if (ownerBatch.AcquisitionDetails == null || ownerBatch.AcquisitionDetails.Equals(acquisitionDetails) == false)
                {
                    ThrowCreateExc($"invalid acquisition details on commodity batch");
                }

                // The batch must belong to the same parent document that the new workflow document
                // will reference.
                if (ownerBatch.ParentDocument.Equals(parentDocument) == false)
                {
                    ThrowCreateExc($"invalid parent document on commodity batch");
                }
            }
            else if (inspectionType == InspectionType.HubReceptionWeighing_Weighbridge)
            {
                // The check compares exact runtime types here too, so only a BatchedBatch itself
                // is accepted.
                if (typeof(BatchedBatch) != batchSubmittedForInspection.GetType())
                {
                    ThrowCreateExc($"Inspection type {inspectionType} requires a commodity batch of type batched batch");
                }

                var batchedBatch = batchSubmittedForInspection as BatchedBatch;

                if (batchedBatch.ParentDocument.Equals(parentDocument) == false)
                {
                    ThrowCreateExc($"invalid parent document on commodity batch");
                }

                // A batched batch must carry at least one line item and at least one nested
                // commodity batch.
                if ((batchedBatch.LineItems.Any() == false))
                    ThrowCreateExc($"Batched batch should have at least one line item");

                if ((batchedBatch.CommodityBatches.Any() == false))
                    ThrowCreateExc($"Batched batch should have at least one commodity batch");
            }
            else
            {
                // Rejects any inspection type that passes the list check above but has no
                // validation branch of its own.
                ThrowCreateExc("Add a validation");
            }

            // The route is always left empty for this document, unlike the vehicle unloading
            // document, which takes its route from the creation info.
            var routeRef = RouteRef.CreateEmpty();

            // A batch without an id is given one on the caller's object, so the batch embedded in
            // the command and the caller's batch share the same id.
            if (batchSubmittedForInspection.Id == Guid.Empty)
                batchSubmittedForInspection.Id = Guid.NewGuid();

            // The new document's first command has order 1. The issuing cost centre is the cost
            // centre that generated the command.
            var command = new CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand
            {
                CommandId = Guid.NewGuid(),
                ApplyToDocument = new DocumentRef(Guid.NewGuid(), DocumentType.HubAcquisitionDocument),
                CommandGeneratedByUser = commandCreationInfo.GeneratedByUser,
                CommandGeneratedByCostCentre = commandCreationInfo.GeneratedByCostCentre,
                DocumentIssuerCostCentre = commandCreationInfo.GeneratedByCostCentre,
                CommandGenerationTick = DateTime.UtcNow.Ticks,
                DocumentCommandExecutionOrder = 1,
                ParentDocument = parentDocument,
                DocumentReference = commandCreationInfo.DocumentReference,
                InspectionType = inspectionType,
                BatchSubmittedForInspection = batchSubmittedForInspection,
                AcquisitionDetails = acquisitionDetails,
                Transporter = transporter,
                DocIssuerUser = commandCreationInfo.GeneratedByUser,
                DocumentDateIssued = DateTime.UtcNow,
                DocumentIssuerRoute = routeRef
            };



            return command;
        }

        /// <summary>
        /// Wraps the creation command type and Guid.Empty, because no document exists yet when
        /// Create validation fails.
        /// </summary>
        private void ThrowCreateExc(string message)
        {
            throw new DocumentCommandFactoryException(CommandType.WBINSP_CreateWeighbridgeInspectionWeighingWorkflowDocument, Guid.Empty, message);
        }

        /// <summary>
        /// Accepted only while the document is New, in kilos and nonzero. The weight is not
        /// compared with any unloaded weight, so it can be recorded again while the status stays
        /// New.
        /// </summary>
        public AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand LoadedVehicleWeight(WeighbridgeInspectionWeighingWorkflowDocument doc, CommonCommandInfo commandInfo, CommodityUnitOfMeasure loadedWeight)
        {
            if (doc.Status != InspectionWorkflowDocumentStatus.New)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeight, doc.Id, "Invalid document status");

            if (loadedWeight.UnitOfMeasure != CommodityUnitOfMeasureType.Kilos)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeight, doc.Id, "Loaded weight must be in kilos");

            // Only exactly zero is rejected.
            if (loadedWeight.Value == 0.0m)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeight, doc.Id, "Invalid loaded weight");

            return new AddWeighbridgeInspectionWeighingWorkflowLoadedVehicleWeightCommand
                       {
                           CommandId = Guid.NewGuid(),
                           ApplyToDocument = doc.GetDocumentRef(),
                           CommandGeneratedByUser = commandInfo.GeneratedByUser,
                           CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                           CommandGenerationTick = DateTime.UtcNow.Ticks,
                           DocumentCommandExecutionOrder = doc.LastDocumentCommandExecutedOrder + 1,
                           LoadedVehicleWeight = loadedWeight
                       };
        }

        /// <summary>
        /// Records the tare weight; like the loaded-weight step, this is allowed only while the
        /// document is New.
        /// </summary>
        public AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand UnloadedVehicleWeight(WeighbridgeInspectionWeighingWorkflowDocument doc, CommonCommandInfo commandInfo, CommodityUnitOfMeasure unloadedWeight)
        {
            if (doc.Status != InspectionWorkflowDocumentStatus.New)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeight, doc.Id, "Invalid document status");

            if (unloadedWeight.UnitOfMeasure != CommodityUnitOfMeasureType.Kilos)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeight, doc.Id, "Loaded weight must be in kilos");

            if (unloadedWeight.Value == 0.0m)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeight, doc.Id, "Invalid loaded weight");

            // The loaded weight must already be recorded. A null value and the empty measure both
            // count as not recorded.
            if(doc.LoadedVehicleWeight == null || doc.LoadedVehicleWeight.Equals(CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure()))
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeight, doc.Id, "Unloaded weight cannot be set before loaded weight");

            // The loaded weight must be strictly greater than the tare. For example, 12000 kg
            // loaded with 4000 kg unloaded passes, while 4000 kg loaded with 4000 kg unloaded
            // throws.
            if (doc.LoadedVehicleWeight.Value <= unloadedWeight.Value)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeight, doc.Id, "Invalid loaded weight");

            return new AddWeighbridgeInspectionWeighingWorkflowUnloadedVehicleWeightCommand
                       {
                           CommandId = Guid.NewGuid(),
                           ApplyToDocument = doc.GetDocumentRef(),
                           CommandGeneratedByUser = commandInfo.GeneratedByUser,
                           CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                           CommandGenerationTick = DateTime.UtcNow.Ticks,
                           DocumentCommandExecutionOrder = doc.LastDocumentCommandExecutedOrder + 1,
                           UnloadedVehicleWeight = unloadedWeight
                       };
        }

        /// <summary>
        /// The container type is looked up before the status check, so an unknown type is reported
        /// with Guid.Empty rather than the document's id. The grade and harvest date are passed
        /// through without checks.
        /// </summary>
        public AddWeighbridgeInspectionWorkflowContainerInfoCommand ContainerInfo(WeighbridgeInspectionWeighingWorkflowDocument doc, CommonCommandInfo commandInfo, ContainerInfo containerInfo, CommodityGradeRef commodityGrade, DateTime harvestDate)
        {
            // Wraps the container type id in a reference so the generic entity lookup can resolve
            // it.
            var ctr = new ContainerTypeRef { Id = containerInfo.ContainerTypeId };
            var validContainer = _masterDataLookupService.GetEntity(ctr);

            if (validContainer == null)
            {
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo, Guid.Empty, "Weighbridge Inspection Document must have valid containeringo reference");
            }

            // Container info can be added only while the document is New.
            if (doc.Status != InspectionWorkflowDocumentStatus.New)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo, doc.Id, "Invalid document status");

            // On failure IsValid is called a second time to get its message, which the exception
            // then carries.
            if (!containerInfo.IsValid().Item1)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo, doc.Id, containerInfo.IsValid().Item2);

            // Only unnumbered containers are accepted by this workflow.
            if (containerInfo.IsNumberedContainer())
                throw new DocumentCommandFactoryException(CommandType.WBINSP_AddWeighbridgeInspectionWorkflowContainerInfo, doc.Id, "Cannot be numbered container");

            return new AddWeighbridgeInspectionWorkflowContainerInfoCommand
                       {
                           CommandId = Guid.NewGuid(),
                           ApplyToDocument = doc.GetDocumentRef(),
                           CommandGeneratedByUser = commandInfo.GeneratedByUser,
                           CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                           CommandGenerationTick = DateTime.UtcNow.Ticks,
                           DocumentCommandExecutionOrder = doc.LastDocumentCommandExecutedOrder + 1,
                           ShippingContainerInfo = containerInfo,
                           Grade = commodityGrade,
                           HarvestDate = harvestDate
                       };
        }

        /// <summary>
        /// Performs no status check. It needs both vehicle weights to be nonzero before the confirm
        /// command is built.
        /// </summary>
        public ConfirmWeighbridgeInspectionWeighingWorkflowCommand Confirm(WeighbridgeInspectionWeighingWorkflowDocument doc, CommonCommandInfo commandInfo)
        {
            // The Value of each weight is read directly, so both weights must be present on the
            // document when Confirm is called.
            if (doc.LoadedVehicleWeight.Value == 0.0m)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_ConfirmWeighbridgeInspectionWeighingWorkflow, doc.Id, "Invalid loaded weight");

            if (doc.UnloadedVehicleWeight.Value == 0.0m)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_ConfirmWeighbridgeInspectionWeighingWorkflow, doc.Id, "Invalid unloaded weight");

            if (!doc.WeighingWorkflowLineItems.Any() && doc.LoadedVehicleWeight.Value == 0.0m)
                throw new DocumentCommandFactoryException(CommandType.WBINSP_ConfirmWeighbridgeInspectionWeighingWorkflow, doc.Id, "Invalid container info");

            // Like the other follow-up commands, it is numbered one past the document's last
            // executed command.
            return new ConfirmWeighbridgeInspectionWeighingWorkflowCommand
                       {
                           CommandId = Guid.NewGuid(),
                           ApplyToDocument = doc.GetDocumentRef(),
                           CommandGeneratedByUser = commandInfo.GeneratedByUser,
                           CommandGeneratedByCostCentre = commandInfo.GeneratedByCostCentre,
                           CommandGenerationTick = DateTime.UtcNow.Ticks,
                           DocumentCommandExecutionOrder = doc.LastDocumentCommandExecutedOrder + 1
                       };
        }
    }
}

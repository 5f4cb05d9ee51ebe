/*
 * Drives a vehicle manifest through its life on the client: creation for a transporter, adding
 * loading batches and unloading details, confirmation, then either a weighbridge or a flatbed
 * weighing sequence. Each step wraps the caller's cost centre and user into command info and asks
 * the manifest command factory for one command. A null command is rejected with WorkflowException;
 * otherwise the command is applied to the manifest in memory and that same instance is handed
 * back. Nothing leaves the process until SubmitChanges turns the manifest into a command envelope
 * and passes it to the outgoing router. The GRN and weigh ticket helpers take a printable
 * reference from the lookup service and stamp it on documents the manifest generates.
 */
namespace Solnoto.Core.Workflow
{
    using System;
    using System.Collections.Generic;
    using Solnoto.Core.ClientApp;
    using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
    using Solnoto.Core.Domain.InventoryEntities;
    using Solnoto.Core.Domain.Master.CommodityEntities;
    using Solnoto.Core.Domain.Master.CostCentreEntities;
    using Solnoto.Core.Domain.Master.EquipmentEntities;
    using Solnoto.Core.Domain.Transactional;
    using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
    using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
    using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
    using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
    using Solnoto.Core.DomainCommands.Commands.CommandPackage;
    using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory;
    using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
    using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
    using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
    using Solnoto.Core.Repository.Transactional;
    using Solnoto.Core.Services.PrintableDocuments;
    using Solnoto.Core.Workflow.WorkflowShared;

    /// <summary>
    /// The workflow holds no manifest state of its own. The caller keeps the VehicleManifest
    /// between calls and passes it back in, so anyone holding the same instance sees every command
    /// applied through these methods.
    /// </summary>
    public class VehicleManifestDocumentWorkflow : IVehicleManifestDocumentWorkflow
    {
        /// <summary>
        /// Builds every command applied in this class. Every factory call except creation also
        /// receives the current manifest.
        /// </summary>
        private readonly IVehicleManifestCommandFactory _vehicleManifestCommandFactory;
        /// <summary>
        /// Read only by GetVehicleLoadingDocuments.
        /// </summary>
        private readonly IVehicleLoadingDocumentRepository _vehicleLoadingRepository;
        /// <summary>
        /// Used only in SubmitChanges, to send the manifest's envelope onward.
        /// </summary>
        private readonly IOutgoingCommandEnvelopeRouter _commandEnvelopeRouter;
        /// <summary>
        /// Supplies the next printable reference for GRNs and weigh tickets.
        /// </summary>
        private readonly IPrintableDocumentReferenceLookupService _documentReferenceLookupService;

        public VehicleManifestDocumentWorkflow(IVehicleManifestCommandFactory vehicleManifestCommandFactory, IVehicleLoadingDocumentRepository vehicleLoadingRepository, IOutgoingCommandEnvelopeRouter commandEnvelopeRouter, IPrintableDocumentReferenceLookupService documentReferenceLookupService)
        {
            _vehicleManifestCommandFactory = vehicleManifestCommandFactory;
            _vehicleLoadingRepository = vehicleLoadingRepository;
            _commandEnvelopeRouter = commandEnvelopeRouter;
            _documentReferenceLookupService = documentReferenceLookupService;
        }

        /// <summary>
        /// Starts a new manifest. Unlike the later steps, the creation info carries the document
        /// reference and the originating route, and the transporter entity is reduced to its
        /// reference before it reaches the factory. Longitude and latitude are optional and are
        /// passed through as given.
        /// </summary>
        public VehicleManifest CreateForTranporter(DocumentWorkflowOriginationInfo documentOriginationInfo, Transporter transporter, CostCentreRef destinationHub, string documentReference, double? longitude, double? lattitude)
        {
            var commonInfo = new CommonCommandCreationInfo
                          {
                              DocumentReference = documentReference,
                              GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                              GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef(),
                              GeneratedOnRoute = documentOriginationInfo.Route
                          };

            CreateVehicleManifestIICommand createVehicleManifestCommand = _vehicleManifestCommandFactory.Create(commonInfo, transporter.GetTransporterRef(), destinationHub, longitude, lattitude);

            if (createVehicleManifestCommand == null)
            {
                // Every failure thrown in this class reports Guid.Empty as the document id, so the
                // exception itself does not identify the manifest.
                throw new WorkflowException(DocumentType.VehicleManifest, Guid.Empty, "CreatevehicleManifestCommandCommand cannot be null");
            }

            // A fresh manifest has no state until the creation command is applied, and the result
            // exists only in memory.
            var vehicleManifest = new VehicleManifest();
            vehicleManifest.Apply(createVehicleManifestCommand);
            return vehicleManifest;
        }

        /// <summary>
        /// Lists the transporter's loading documents straight from the repository; any of them can
        /// then be passed to CreateLoadingBatchWorkflow.
        /// </summary>
        public List<VehicleLoadingDocument> GetVehicleLoadingDocuments(TransporterRef tranporter)
        {
            return _vehicleLoadingRepository.GetByTransporter(tranporter);
        }

        /// <summary>
        /// Adds one vehicle loading document to an existing manifest as a batch; to add several,
        /// call it once per document. The command info holds only cost centre and user, with no
        /// reference or route, in contrast with creation.
        /// </summary>
        public VehicleManifest CreateLoadingBatchWorkflow(DocumentWorkflowInfo documentOriginationInfo, VehicleManifest vehicleManifest, VehicleLoadingDocument vehicleLoadingDocument)
        {
            var commonInfo = new CommonCommandInfo
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef(),
            };


           AddVehicleManifestIIVehicleLoadingBatchCommand vehicleManifestLoadingBatchCommand = _vehicleManifestCommandFactory.AddVehicleLoadingBatch(vehicleManifest, commonInfo, vehicleLoadingDocument);
            if (vehicleManifestLoadingBatchCommand == null)
            {
                throw new WorkflowException(DocumentType.VehicleManifest, Guid.Empty, "AddVehicleManifestIIVehicleLoadingBatchCommand cannot be null");
            }

            // Apply changes the manifest that was passed in, so the value returned is that same
            // object, not a copy.
            vehicleManifest.Apply(vehicleManifestLoadingBatchCommand);

            return vehicleManifest;
        }

        /// <summary>
        /// Counterpart of the loading step: records one vehicle unloading document against the
        /// manifest through the factory's unloading-details command.
        /// </summary>
        public VehicleManifest CreateUnLoadingDetailsWorkflow(DocumentWorkflowInfo documentOriginationInfo, VehicleManifest vehicleManifest, VehicleUnloadingDocument vehicleUnLoadingDocument)
        {
            var commonInfo = new CommonCommandInfo
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef(),
            };


            AddVehicleManifestIIVehicleUnLoadingDetailsCommand vehicleUnLoadingDetailsCommand = _vehicleManifestCommandFactory.AddVehicleUnLoadingDetails(vehicleManifest, commonInfo, vehicleUnLoadingDocument);
            if (vehicleUnLoadingDetailsCommand == null)
            {
                throw new WorkflowException(DocumentType.VehicleManifest, Guid.Empty, "AddVehicleManifestIIVehicleUnLoadingDetailsCommand cannot be null");
            }

            vehicleManifest.Apply(vehicleUnLoadingDetailsCommand);

            return vehicleManifest;

        }


        /// <summary>
        /// Confirms the manifest with a factory-built confirm command. Confirmation is applied only
        /// locally; it reaches the router when SubmitChanges is called.
        /// </summary>
        public VehicleManifest Confirm(DocumentWorkflowInfo documentOriginationInfo, VehicleManifest vehicleManifest)
        {
            var commonInfo = new CommonCommandInfo
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
            };

            ConfirmVehicleManifestCommand confirmVehicleManifestCommand = _vehicleManifestCommandFactory.Confirm(vehicleManifest, commonInfo);
            if (confirmVehicleManifestCommand == null)
            {
                throw new WorkflowException(DocumentType.VehicleManifest, Guid.Empty, "ConfirmVehicleManifestIICommand cannot be null");
            }

            vehicleManifest.Apply(confirmVehicleManifestCommand);
            return vehicleManifest;
        }

        /// <summary>
        /// Opens the weighbridge weighing sequence on the manifest. The loaded-weight,
        /// unloaded-weight, container-info and confirm methods below each take the manifest as it
        /// stands; this class does not itself check that this call came first.
        /// </summary>
        public VehicleManifest CreateWeighingWorkflow(DocumentWorkflowInfo documentOriginationInfo, VehicleManifest vehicleManifest)
        {
            var commonInfo = new CommonCommandInfo
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
            };

            CreateVehicleManifestWeighbridgeWeighingWorkflowCommand createWeighbridgeWorkflowCommand = _vehicleManifestCommandFactory.CreateWeighbridgeWorkflow(vehicleManifest, commonInfo);
            if (createWeighbridgeWorkflowCommand == null)
            {
                throw new WorkflowException(DocumentType.VehicleManifest, Guid.Empty, "CreateVehicleManifestWeighbridgeWeighingWorkflowCommand cannot be null");
            }

            vehicleManifest.Apply(createWeighbridgeWorkflowCommand);
            return vehicleManifest;
        }

        /// <summary>
        /// Records the loaded weight in the given unit of measure. No numeric weight is a parameter
        /// here; only the manifest, the common info and the unit reach the factory.
        /// </summary>
        public VehicleManifest CreateLoadedWeight(DocumentWorkflowInfo documentOriginationInfo, VehicleManifest vehicleManifest, CommodityUnitOfMeasure uom)
        {
            var commonInfo = new CommonCommandInfo
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
            };

            AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand addWeighbridgeLoadedWeightCommand = _vehicleManifestCommandFactory.AddWeighbridgeLoadedWeight(vehicleManifest, commonInfo, uom);
            if (addWeighbridgeLoadedWeightCommand == null)
            {
                throw new WorkflowException(DocumentType.VehicleManifest, Guid.Empty, "AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand cannot be null");
            }

            vehicleManifest.Apply(addWeighbridgeLoadedWeightCommand);
            return vehicleManifest;
        }

        /// <summary>
        /// Same shape as CreateLoadedWeight, using the factory's unloaded-weight command instead.
        /// </summary>
        public VehicleManifest CreateUnloadedWeight(DocumentWorkflowInfo documentOriginationInfo, VehicleManifest vehicleManifest, CommodityUnitOfMeasure uom)
        {
            var commonInfo = new CommonCommandInfo
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
            };

            AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommand addweighbridgeUnloadedWeightCommand = _vehicleManifestCommandFactory.AddweighbridgeUnloadedWeight(vehicleManifest, commonInfo, uom);
            if (addweighbridgeUnloadedWeightCommand == null)
            {
                throw new WorkflowException(DocumentType.VehicleManifest, Guid.Empty, "AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommand cannot be null");
            }

            vehicleManifest.Apply(addweighbridgeUnloadedWeightCommand);
            return vehicleManifest;
        }

        /// <summary>
        /// Describes the containers on the weighbridge: container type id, tare per container in
        /// kilos, container count and harvest date, plus the commodity grade.
        /// </summary>
        public VehicleManifest ContainerInfo(DocumentWorkflowInfo documentOriginationInfo, VehicleManifest vehicleManifest, ContainerType container, CommodityGrade commodityGrade, int noOfContainers, DateTime harvestDate)
        {
            var commonInfo = new CommonCommandInfo
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
            };

            // Tare is stored per container next to the count, not multiplied out. For example, 12
            // containers with a 1.5 kg tare give ContainerTareValueKilos 1.5 and NoContainers 12.
            var containerInfo = new ContainerInfo
            {
                ContainerTypeId = container.Id,
                ContainerTareValueKilos = container.TareWeight.Value,
                NoContainers = noOfContainers
            };

            AddVehicleManifestWeighbridgeWorkflowContainerInfoCommand addWeighbridgeContainerInfoCommand = _vehicleManifestCommandFactory.AddWeighbridgeContainerInfo(vehicleManifest, commonInfo, containerInfo, harvestDate);
            if (addWeighbridgeContainerInfoCommand == null)
            {
                throw new WorkflowException(DocumentType.VehicleManifest, Guid.Empty, "AddVehicleManifestWeighbridgeWorkflowContainerInfoCommand cannot be null");
            }

            // The grade is not a factory argument in this step, so it is set on the delegated
            // command after creation. It must be set before Apply, or the applied command would
            // not carry it.
            addWeighbridgeContainerInfoCommand.DelegatedCommand.Grade = commodityGrade.GetMasterDataRef();

            vehicleManifest.Apply(addWeighbridgeContainerInfoCommand);
            return vehicleManifest;
        }

        /// <summary>
        /// Closes the weighbridge sequence with the factory's confirm command.
        /// </summary>
        public VehicleManifest ConfirmWeighingWorkflow(DocumentWorkflowInfo documentOriginationInfo, VehicleManifest vehicleManifest)
        {
            var commonInfo = new CommonCommandInfo
                             {
                                 GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                                 GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
                             };

            ConfirmVehicleManifestWeighbridgeWorkflowCommand confirmWeighbridgeWorkflowCommand = _vehicleManifestCommandFactory.ConfirmWeighbrigeWorkflow(vehicleManifest, commonInfo);
            if (confirmWeighbridgeWorkflowCommand == null)
            {
                throw new WorkflowException(DocumentType.VehicleManifest, Guid.Empty, "ConfirmVehicleManifestWeighbridgeWorkflowCommand cannot be null");
            }

            vehicleManifest.Apply(confirmWeighbridgeWorkflowCommand);
            return vehicleManifest;
        }

        // ########################################### Flatbed Weighing #####################################
        public VehicleManifest CreateFlatbedWorkflow(DocumentWorkflowInfo documentOriginationInfo, VehicleManifest vehicleManifest)
        {
            // Opens the flatbed weighing sequence on the manifest; line items and confirmation
            // follow through AddFlatbedLineItem and ConfirmFlatbedWeighing.
            var commonInfo = new CommonCommandInfo
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
            };

            CreateVehicleManifestFlatbedWeighingWorkflowCommand createFlatbedWorkflowCommand = _vehicleManifestCommandFactory.CreateFlatbedWorkflow(vehicleManifest, commonInfo);
            
            if (createFlatbedWorkflowCommand == null)
                throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "CreateVehicleManifestFlatbedWeighingWorkflowCommand cannot be null");

            vehicleManifest.Apply(createFlatbedWorkflowCommand);
            return vehicleManifest;
        }

        /// <summary>
        /// Adds one flatbed line. Container details are packed as in ContainerInfo, but here the
        /// grade reference and unit of measure go to the factory directly, so the command needs no
        /// change after creation.
        /// </summary>
        public VehicleManifest AddFlatbedLineItem(DocumentWorkflowInfo documentOriginationInfo, VehicleManifest vehicleManifest,
            ContainerType container, CommodityGrade commodityGrade, int noOfContainers, CommodityUnitOfMeasure uom, DateTime harvestDate)
        {
            var commonInfo = new CommonCommandInfo
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
            };

            var containerInfo = new ContainerInfo
            {
                ContainerTypeId = container.Id,
                ContainerTareValueKilos = container.TareWeight.Value,
                NoContainers = noOfContainers
            };            

            CommodityGradeRef gradeRef = commodityGrade.GetMasterDataRef();

            VehicleManifestFlatbedWeighingWorkflowAddLineItemCommand addLineItemCommand = _vehicleManifestCommandFactory.AddFlatbedLineItem(vehicleManifest, commonInfo, null, containerInfo, gradeRef, uom, harvestDate);
            if (addLineItemCommand == null)
            {
                throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "VehicleManifestFlatbedWeighingWorkflowAddLineItemCommand cannot be null");
            }

            vehicleManifest.Apply(addLineItemCommand);
            return vehicleManifest;
        }

        /// <summary>
        /// Ends the flatbed sequence with the factory's confirm command.
        /// </summary>
        public VehicleManifest ConfirmFlatbedWeighing(DocumentWorkflowInfo documentOriginationInfo, VehicleManifest vehicleManifest)
        {
            var commonInfo = new CommonCommandInfo
                             {
                                 GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                                 GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
                             };

            VehicleManifestConfirmFlatbedWeighingWorkflowCommand confirmFlatbedCommand = _vehicleManifestCommandFactory.ConfirmFlatbed(vehicleManifest, commonInfo);
            if (confirmFlatbedCommand == null)
            {
                throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "VehicleManifestConfirmFlatbedWeighingWorkflowCommand cannot be null");
            }

            vehicleManifest.Apply(confirmFlatbedCommand);
            return vehicleManifest;
        }

        /// <summary>
        /// The only point where the manifest leaves this class: the manifest builds an envelope
        /// from its current state and the router sends it on.
        /// </summary>
        public void SubmitChanges(VehicleManifest vehicleManifest)
        {
            CommandEnvelope commandEnvelope = vehicleManifest.GenerateCommandEnvelope();
            _commandEnvelopeRouter.RouteCommandEnvelope(commandEnvelope);
        }

        /// <summary>
        /// Builds a GRN from the manifest and numbers it. The reference from the lookup service is
        /// used as a composite format string, and its {0} is replaced by the issuing cost centre's
        /// name.
        /// </summary>
        public TransporterGRN GenerateTransporterGrnWithReference(VehicleManifest vehicleManifest)
        {
            string documentReference = _documentReferenceLookupService.GetNextReference(
                               vehicleManifest.GetDocumentRef(),
                              PrintableDocumentType.Grn);

            // Example: a returned reference "GRN-{0}-0042" with cost centre name "Hub 1" becomes
            // "GRN-Hub 1-0042". A reference with no placeholder comes back unchanged, and
            // unbalanced braces make string.Format throw FormatException.
            documentReference = string.Format(documentReference, vehicleManifest.DocumentIssuerCostCentre.CostCentreName); ;

            TransporterGRN grnDocument = vehicleManifest.GenerateTransporterGrn();
            grnDocument.GrnNumber = documentReference;
            return grnDocument;
        }

        /// <summary>
        /// Same numbering scheme as GenerateTransporterGrnWithReference, but the reference is
        /// requested for PrintableDocumentType.WeighTicket and stored in WeighTicketNumber.
        /// </summary>
        public WeighTicket GenerateWeighTicketWithReference(VehicleManifest vehicleManifest)
        {
            string documentReference = _documentReferenceLookupService.GetNextReference(
                             vehicleManifest.GetDocumentRef(),
                            PrintableDocumentType.WeighTicket);
            documentReference = string.Format(documentReference, vehicleManifest.DocumentIssuerCostCentre.CostCentreName); ;

            WeighTicket weighTicket = vehicleManifest.GenerateWeighTicket();
            weighTicket.WeighTicketNumber = documentReference;
            return weighTicket;
        }
    }

    /// <summary>
    /// Thrown here and in the deallocation workflow when a command factory returns null. It carries
    /// the document type and id along with the message, and both properties are settable after
    /// construction.
    /// </summary>
    public class WorkflowException : Exception
    {
        public WorkflowException(DocumentType documentType, Guid documentId, string message) : base(message)
        {
            DocumentType = documentType;
            DocumentId = documentId;
        }

        public DocumentType DocumentType { get; set; }

        public Guid DocumentId { get; set; }

    }
}

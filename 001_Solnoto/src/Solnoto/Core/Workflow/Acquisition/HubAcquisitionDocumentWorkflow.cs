/*
 * Builds hub acquisition documents and moves them through their weighing and confirmation steps.
 * Each step gathers the originating cost centre and user, asks the command factory for the
 * matching command, and applies that command to the document in memory. The step methods change
 * and return the same document instance they receive, so calls can be chained, and this class
 * enforces no order between them. Nothing leaves the process until SubmitChanges packs the
 * document's applied commands into an envelope and hands it to the outgoing router. The print
 * helpers take a document, draw its next printable reference from the lookup service and stamp it
 * on the generated ticket or GRN.
 */
using System;
using Solnoto.Core.ClientApp;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Services.PrintableDocuments;
using Solnoto.Core.Workflow.WorkflowShared;

namespace Solnoto.Core.Workflow.Acquisition
{
    public class HubAcquisitionDocumentWorkflow : IHubAcquisitionDocumentWorkflow
    {
        /// <summary>
        /// Produces one command per workflow step. A null result from any of its methods is turned
        /// into a WorkflowException here rather than being applied.
        /// </summary>
        private readonly IHubAcquisitionDocumentCommandFactory _hubAcquisitionDocumentCommandFactory;
        /// <summary>
        /// Used only by SubmitChanges. Every other path out of this class that sends anything goes
        /// through that method.
        /// </summary>
        private readonly IOutgoingCommandEnvelopeRouter _commandEnvelopeRouter;
        /// <summary>
        /// Supplies sequential reference strings for printable documents. The weigh ticket and GRN
        /// helpers use each one as a composite format string.
        /// </summary>
        private readonly IPrintableDocumentReferenceLookupService _documentReferenceLookupService;

        /// <summary>
        /// Stores the three collaborators without checking them, so a null dependency shows up only
        /// when the method that needs it first runs.
        /// </summary>
        public HubAcquisitionDocumentWorkflow(
            IHubAcquisitionDocumentCommandFactory hubAcquisitionDocumentCommandFactory,
            IOutgoingCommandEnvelopeRouter commandEnvelopeRouter,
            IPrintableDocumentReferenceLookupService documentReferenceLookupService)
        {
            _hubAcquisitionDocumentCommandFactory = hubAcquisitionDocumentCommandFactory;
            _commandEnvelopeRouter = commandEnvelopeRouter;
            _documentReferenceLookupService = documentReferenceLookupService;
        }

        public HubAcquisitionDocument CreateForFarmer(
            DocumentWorkflowOriginationInfo documentOriginationInfo,
            AcquisitionType acquisitionType,
            AcquisitionPurchaseType purchaseType,
            string documentReference,
            Farmer farmer,
            Transporter transporter,
            string deliveredBy
            )
        {
            // Creation info, unlike the CommonCommandInfo used by later steps, also carries the
            // caller's document reference and the route the document originated on.
            var commonCommandCreationInfo = new CommonCommandCreationInfo()
                                                {
                                                    DocumentReference = documentReference,
                                                    GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                                                    GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef(),
                                                    GeneratedOnRoute = documentOriginationInfo.Route
                                                };   

            // The farmer's master-data reference supplies the supplier name written into the
            // acquisition details. The raw entity supplies the supplier id.
            FarmerRef farmerRef = farmer.GetMasterDataRef();

            TransporterRef transporterRef = transporter.GetTransporterRef();

            // SupplierType.Farmer is fixed here. CreateFromGateInspectionDocument later switches
            // on this value.
            var acquisitionDetails = new AcquisitionDetails(farmerRef.Name, acquisitionType, purchaseType, SupplierType.Farmer, farmer.Id, deliveredBy);

            // The hub receiving the goods is the cost centre the call originates from, the same
            // reference that is recorded as GeneratedByCostCentre.
            CostCentreRef acquisitionHub = documentOriginationInfo.CostCentre.GetMasterDataRef();

            var command = _hubAcquisitionDocumentCommandFactory.Create(commonCommandCreationInfo, acquisitionDetails , acquisitionHub, transporterRef);

            // Guid.Empty is passed because no document id exists yet at this point. The same value
            // is used by every step's null check in this class.
            if (command == null) throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "CreateHubAcquisitionDocumentCommand cannot be null");

            // A fresh document gets all of its initial state from the creation command. Until
            // Apply runs it holds none of the supplied details.
            var result = new HubAcquisitionDocument();
            result.Apply(command);

            // The document is returned unsubmitted. The caller must still call SubmitChanges to
            // route the creation command.
            return result;
        }

        public HubAcquisitionDocument CreateForCoop(
            DocumentWorkflowOriginationInfo documentOriginationInfo,
            AcquisitionType acquisitionType,
            AcquisitionPurchaseType purchaseType,
            string documentReference,
            Cooperative cooperative,
            Transporter transporter,
            string deliveredBy
            )
        {
            var commonCommandCreationInfo = new CommonCommandCreationInfo()
            {
                DocumentReference = documentReference,
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef(),
                GeneratedOnRoute = documentOriginationInfo.Route
            };
            // Mirrors CreateForFarmer, but the supplier name and id come straight from the
            // cooperative entity, not from a master-data reference. The supplier type is fixed to
            // Cooperative.
            var acquisitionDetails = new AcquisitionDetails(cooperative.Name, acquisitionType, purchaseType, SupplierType.Cooperative, cooperative.Id, deliveredBy);

            CostCentreRef acquisitionHub = documentOriginationInfo.CostCentre.GetMasterDataRef();

            TransporterRef transporterRef = transporter.GetTransporterRef();

            var command = _hubAcquisitionDocumentCommandFactory.Create(commonCommandCreationInfo, acquisitionDetails, acquisitionHub, transporterRef);

            if (command == null) throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "CreateHubAcquisitionDocumentCommand cannot be null");

            var result = new HubAcquisitionDocument();
            result.Apply(command);

            return result;
        }

        /// <summary>
        /// Opens the weighbridge weighing path on an existing document. Only the cost centre and
        /// user are recorded for this and every later step; reference and route come from creation.
        /// </summary>
        public HubAcquisitionDocument CreateWeighBridgeWorkflow(DocumentWorkflowOriginationInfo documentOriginationInfo, HubAcquisitionDocument hubAcquisitionDocument)
        {
            var commonCommandInfo = new CommonCommandInfo()
                                        {
                                            GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                                            GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
                                        };


            // The factory receives the whole document, so it can read the document's current state
            // when it builds the command.
            var command = _hubAcquisitionDocumentCommandFactory.CreateWeighBridgeWorkflow(hubAcquisitionDocument, commonCommandInfo);

            if (command == null) throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "CreateHubAcquisitionDocumentWeighbridgeWeighingWorkflowCommand cannot be null");

            // Applying mutates the caller's instance in place. The return value is that same
            // object, not a copy.
            hubAcquisitionDocument.Apply(command);

            return hubAcquisitionDocument;
        }


        /// <summary>
        /// Records the weighbridge loaded weight. The unit of measure is passed through to the
        /// factory unchanged.
        /// </summary>
        public HubAcquisitionDocument CreateLoadedWeight(DocumentWorkflowOriginationInfo documentOriginationInfo,
                                                         HubAcquisitionDocument hubAcquisitionDocument, CommodityUnitOfMeasure uom)
        {
            var commonCommandInfo = new CommonCommandInfo()
                                        {
                                            GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                                            GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
                                        };


            var command = _hubAcquisitionDocumentCommandFactory.WeighBridgeLoadedWeight(hubAcquisitionDocument,
                                                                                        commonCommandInfo, uom);

            // If the factory returns null, the exception is thrown before Apply runs. The document
            // is then left exactly as it was before the call.
            if (command == null) throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "CreateHubAcquisitionDocumentWeighbridgeWeighingWorkflowLoadedWeightCommand cannot be null");

            hubAcquisitionDocument.Apply(command);

            return hubAcquisitionDocument;
        }




        /// <summary>
        /// Counterpart of CreateLoadedWeight for the unloaded weight. It differs only in the
        /// factory method it calls and in its error text.
        /// </summary>
        public HubAcquisitionDocument CreatedUnloadedWeight(DocumentWorkflowOriginationInfo documentOriginationInfo,
                                                          HubAcquisitionDocument hubAcquisitionDocument, CommodityUnitOfMeasure uom)
        {
            var commonCommandInfo = new CommonCommandInfo()
                                        {
                                            GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                                            GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
                                        };


            var command = _hubAcquisitionDocumentCommandFactory.WeighBridgeUnloadedWeight(hubAcquisitionDocument,
                                                                                          commonCommandInfo, uom);

            if (command == null) throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "CreateHubAcquisitionDocumentWeighbridgeWeighingWorkflowUnloadedWeightCommand cannot be null");

            hubAcquisitionDocument.Apply(command);

            return hubAcquisitionDocument;
        }




        /// <summary>
        /// Records the container type, count, grade and harvest date for a weighbridge load.
        /// </summary>
        public HubAcquisitionDocument ContainerInfo(DocumentWorkflowOriginationInfo documentOriginationInfo,
                                                          HubAcquisitionDocument hubAcquisitionDocument, 
            ContainerType container, CommodityGrade commodityGrade, int noOfContainers,DateTime harvestDate)
        {
            var commonCommandInfo = new CommonCommandInfo()
                                        {
                                            GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                                            GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
                                        };

            // Copies the tare in kilos from the container type into the container info. The
            // command then carries the tare value as it stood when this ran, together with the
            // number of containers.
            var containerInfo = new ContainerInfo()
                                    {
                                        ContainerTypeId = container.Id,
                                        ContainerTareValueKilos = container.TareWeight.Value,
                                        NoContainers = noOfContainers
                                    };




            // Only the grade's master-data reference goes into the command, not the grade entity
            // itself.
            CommodityGradeRef commodityGradeRef = commodityGrade.GetMasterDataRef();
            var command = _hubAcquisitionDocumentCommandFactory.WeighBridgeContainerInfo(hubAcquisitionDocument,
                                                                                        commonCommandInfo, containerInfo, commodityGradeRef, harvestDate);

            if (command == null) throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "CreateHubAcquisitionDocumentWeighbridgeWeighingWorkflowContainerInfoCommand cannot be null");

            hubAcquisitionDocument.Apply(command);

            return hubAcquisitionDocument;
        }

        /// <summary>
        /// Asks the factory for the weighbridge confirmation command. Any checks on which steps
        /// came before belong to the factory or the document, not to this method.
        /// </summary>
        public HubAcquisitionDocument ConfirmWeighing(DocumentWorkflowOriginationInfo documentOriginationInfo,
                                                          HubAcquisitionDocument hubAcquisitionDocument)
        {
            var commonCommandInfo = new CommonCommandInfo()
                                        {
                                            GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                                            GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
                                        };





            var command = _hubAcquisitionDocumentCommandFactory.ConfirmWeighbridgeWorkflow(hubAcquisitionDocument,
                                                                                        commonCommandInfo);

            if (command == null) throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "CreateHubAcquisitionDocumentWeighbridgeWeighingWorkflowConfirmCommand cannot be null");


            hubAcquisitionDocument.Apply(command);

            return hubAcquisitionDocument;
        }




        /// <summary>
        /// Opens the flatbed weighing path. It is structurally the same as
        /// CreateWeighBridgeWorkflow but calls a different factory method.
        /// </summary>
        public HubAcquisitionDocument CreateFlatbedWorkflow(DocumentWorkflowOriginationInfo documentOriginationInfo,
                                                         HubAcquisitionDocument hubAcquisitionDocument)
        {
            var commonCommandInfo = new CommonCommandInfo()
                                        {
                                            GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                                            GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
                                        };


            var command = _hubAcquisitionDocumentCommandFactory.CreateFlatbedWorkflow(hubAcquisitionDocument, commonCommandInfo);

            if (command == null) throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "CreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommand cannot be null");

            hubAcquisitionDocument.Apply(command);

            return hubAcquisitionDocument;
        }

        /// <summary>
        /// Adds one flatbed line. Unlike the weighbridge container step, it also takes a unit of
        /// measure and an optional container number.
        /// </summary>
        public HubAcquisitionDocument AddFlatbedLineItem(DocumentWorkflowOriginationInfo documentOriginationInfo, 
            HubAcquisitionDocument hubAcquisitionDocument, ContainerType container, CommodityGrade commodityGrade, int noOfContainers, CommodityUnitOfMeasure uom,DateTime harvestDate, string containerNumber = "")
        {
            var commonCommandInfo = new CommonCommandInfo()
                                        {
                                            GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                                            GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
                                        };

            var containerInfo = new ContainerInfo()
                                    {
                                        ContainerTypeId = container.Id,
                                        ContainerTareValueKilos = container.TareWeight.Value,
                                        NoContainers = noOfContainers
                                    };
            // With the default empty string, or with null, ContainerNo is left at whatever
            // ContainerInfo initialises it to. Any non-empty value, such as "C12", is copied as
            // given.
            if (!string.IsNullOrEmpty(containerNumber))
            {
                containerInfo.ContainerNo = containerNumber;
            }

            CommodityGradeRef commodityGradeRef = commodityGrade.GetMasterDataRef();

            // The acquisition details are read back from the document itself, so each line item
            // carries the supplier data set at creation.
            var command = _hubAcquisitionDocumentCommandFactory.AddFlatbedLineItem(hubAcquisitionDocument,
                                                                                        commonCommandInfo,hubAcquisitionDocument.AcquisitionDetails, containerInfo, commodityGradeRef, uom,harvestDate);

            if (command == null) throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "CreateHubAcquisitionDocumentWeighbridgeWeighingWorkflowUnloadedWeightCommand cannot be null");

            hubAcquisitionDocument.Apply(command);

            return hubAcquisitionDocument;
        }

        /// <summary>
        /// Confirms the flatbed path. It is built the same way as ConfirmWeighing but uses the
        /// factory's ConfirmFlatbed command.
        /// </summary>
        public HubAcquisitionDocument ConfirmFlatbedWeighing(DocumentWorkflowOriginationInfo documentOriginationInfo,
                                                             HubAcquisitionDocument hubAcquisitionDocument)
        {
            var commonCommandInfo = new CommonCommandInfo()
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
            };






            var command = _hubAcquisitionDocumentCommandFactory.ConfirmFlatbed(hubAcquisitionDocument,
                                                                                        commonCommandInfo);

            if (command == null) throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "HubAcquisitionWeighingDocumentConfirmFlatbedWeighingWorkflowCommand cannot be null");


            hubAcquisitionDocument.Apply(command);

            return hubAcquisitionDocument;
        }

        /// <summary>
        /// Confirms the whole document, independent of which weighing path was used. The result
        /// still has to be submitted by the caller.
        /// </summary>
        public HubAcquisitionDocument Confirm(DocumentWorkflowOriginationInfo documentOriginationInfo,
                                                      HubAcquisitionDocument hubAcquisitionDocument)
        {
            var commonCommandInfo = new CommonCommandInfo()
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef()
            };





            var command = _hubAcquisitionDocumentCommandFactory.Confirm(hubAcquisitionDocument,
                                                                                    commonCommandInfo);

            if (command == null) throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "CreateHubAcquisitionDocumentWeighbridgeWeighingWorkflowConfirmCommand cannot be null");


            hubAcquisitionDocument.Apply(command);

            return hubAcquisitionDocument;
        }

        /// <summary>
        /// Turns everything applied to the document into one envelope and routes it. This is the
        /// only place a command leaves this class.
        /// </summary>
        public void SubmitChanges(HubAcquisitionDocument hubAcquisitionDocument)
        {
            CommandEnvelope commandEnvelope = hubAcquisitionDocument.GenerateCommandEnvelope();

            _commandEnvelopeRouter.RouteCommandEnvelope(commandEnvelope);
        }

        public WeighTicket GenerateWeighTicketWithReference(HubAcquisitionDocument hubAcquisitionDocument)
        {
                                       
            // The reference is keyed by the document's own reference and the printable type, so
            // weigh tickets and GRNs take separate sequences.
            string weighTicketRef = _documentReferenceLookupService.GetNextReference(hubAcquisitionDocument.GetDocumentRef(),
                                                             PrintableDocumentType.WeighTicket);
            // The returned reference is used as a format string with the hub name as argument {0}.
            // For example, "WT-{0}-7" with hub "North" becomes "WT-North-7". A string with no
            // placeholder comes back unchanged, and one using {1} or higher makes string.Format
            // throw a FormatException.
            weighTicketRef = string.Format(weighTicketRef, hubAcquisitionDocument.AcquisitionHub.CostCentreName);

            // The ticket content comes from the document. Only its number is supplied here,
            // overwriting whatever number the document set.
            WeighTicket result = hubAcquisitionDocument.GenerateWeighTicket();
            result.WeighTicketNumber = weighTicketRef;


            return result;
        }

        public TransporterGRN GenerateTransporterGrnWithReference(HubAcquisitionDocument hubAcquisitionDocument)
        {

            string transporterGrn = _documentReferenceLookupService.GetNextReference(hubAcquisitionDocument.GetDocumentRef(),
                                                           PrintableDocumentType.Grn);
            // Same formatting rule as the weigh ticket, but argument {0} is the transporter's
            // vehicle registration number instead of the hub name.
            transporterGrn = string.Format(transporterGrn, hubAcquisitionDocument.Transporter.VehicleRegistrationNo);

            // The GRN body comes from the document. Only GrnNumber is assigned afterwards.
            TransporterGRN result = hubAcquisitionDocument.GetTransporterGRN();

            result.GrnNumber = transporterGrn;


            return result;
        }

        /// <summary>
        /// Starts a hub acquisition from a gate inspection, reusing its transporter and acquisition
        /// details as they are. Unlike CreateForFarmer and CreateForCoop, it submits the result
        /// itself before returning it.
        /// </summary>
        public HubAcquisitionDocument CreateFromGateInspectionDocument(GateInspectionDocument gateInspectionDocument,  DocumentWorkflowOriginationInfo documentOriginationInfo)
        {

            var result = new HubAcquisitionDocument();

            TransporterRef transporterRef = gateInspectionDocument.Transporter;
            AcquisitionDetails acquisitionDetails = gateInspectionDocument.AcquisitionDetails;

            // The hub is again the originating cost centre, not anything recorded on the gate
            // inspection.
            CostCentreRef acquisitionHub = documentOriginationInfo.CostCentre.GetMasterDataRef();

            CreateHubAcquisitionDocumentCommand command=null;
            CommonCommandCreationInfo commonCommandCreationInfo=null;

            // Farmer and Cooperative build identical creation info and the same factory call. For
            // any other supplier type no command is applied, and the new, empty document still
            // goes to SubmitChanges.
            switch (acquisitionDetails.SupplierType)
            {
                case SupplierType.Farmer:

                    // A fixed descriptive text stands in for the document reference, since no
                    // caller-supplied reference exists on this path.
                    commonCommandCreationInfo = new CommonCommandCreationInfo()
                    {
                        DocumentReference = "Gate Inspection Hub Acquisition Document",
                        GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                        GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef(),
                        GeneratedOnRoute = documentOriginationInfo.Route
                    };

                     command = _hubAcquisitionDocumentCommandFactory.Create(commonCommandCreationInfo, acquisitionDetails, acquisitionHub, transporterRef);

                     if (command == null) throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "CreateHubAcquisitionDocumentCommand cannot be null");

                     result.Apply(command);
                    break;


                case SupplierType.Cooperative:
                    commonCommandCreationInfo = new CommonCommandCreationInfo()
                    {
                        DocumentReference = "Gate Inspection Hub Acquisition Document",
                        GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                        GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef(),
                        GeneratedOnRoute = documentOriginationInfo.Route
                    };

                     command = _hubAcquisitionDocumentCommandFactory.Create(commonCommandCreationInfo, acquisitionDetails, acquisitionHub, transporterRef);

                     if (command == null) throw new WorkflowException(DocumentType.HubAcquisitionDocument, Guid.Empty, "CreateHubAcquisitionDocumentCommand cannot be null");

                     result.Apply(command);
                    break;
                
                default:
                    break;
            }

            // Routing happens here, so a caller that also calls SubmitChanges on the returned
            // document sends a second envelope built from the same document.
            SubmitChanges(result);

            return result;
        }
    }
}

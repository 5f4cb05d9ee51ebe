/*
 * Builds reception grading documents from hub acquisition documents and vehicle manifests by
 * asking the command factory for a create command per commodity batch and applying it to a new
 * document. The other public methods each ask the same factory for one command against an existing
 * document (inspection property, batch weighing create, container weight, weighing confirm,
 * grade), throw a WorkflowException when the factory returns null, apply the command to that
 * document and return the same instance. The inspected hub path chains these steps and routes each
 * finished document through SubmitChanges, while the other generate methods leave submission to
 * the caller. The two printable-note methods attach a reference obtained from the lookup service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.ClientApp;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Services.PrintableDocuments;
using Solnoto.Core.Workflow.WorkflowShared;

namespace Solnoto.Core.Workflow.ReceptionGrading
{
    public class ReceptionGradingWorkflow : IReceptionGradingWorkflow
    {
        /// <summary>
        /// Only source of commands in this class; every call into it is followed by a null check
        /// that aborts the workflow.
        /// </summary>
        private readonly IReceptionGradingDocumentCommandFactory _receptionGradingDocumentCommandFactory;
        /// <summary>
        /// Used only by SubmitChanges.
        /// </summary>
        private readonly IOutgoingCommandEnvelopeRouter _commandEnvelopeRouter;
        /// <summary>
        /// Used only by the two printable-note methods at the end of the class.
        /// </summary>
        private readonly IPrintableDocumentReferenceLookupService _printableDocumentReferenceLookupService;
        /// <summary>
        /// Read only by GenerateFromInspectedHubAcqiusitionDocument, to fetch the gate inspection
        /// whose properties are copied onto each new document.
        /// </summary>
        private readonly IGateInspectionRepository _gateInspectionRepository;

        /// <summary>
        /// Dependencies are stored without null checks, so a missing one fails only when the method
        /// that uses it runs.
        /// </summary>
        public ReceptionGradingWorkflow(
            IReceptionGradingDocumentCommandFactory receptionGradingDocumentCommandFactory,
            IOutgoingCommandEnvelopeRouter commandEnvelopeRouter,
            IPrintableDocumentReferenceLookupService printableDocumentReferenceLookupService,
            IGateInspectionRepository gateInspectionRepository)
        {
            _receptionGradingDocumentCommandFactory = receptionGradingDocumentCommandFactory;
            _commandEnvelopeRouter = commandEnvelopeRouter;
            _printableDocumentReferenceLookupService = printableDocumentReferenceLookupService;
            _gateInspectionRepository = gateInspectionRepository;
        }

        /// <summary>
        /// Produces one document per commodity batch, all sharing the same creation info and
        /// documentReference; an empty batch list yields an empty list. Nothing is submitted here.
        /// </summary>
        public List<ReceptionGradingDocument> GenerateFromHubAcquisitionDocument(DocumentWorkflowOriginationInfo originationInfo,
            HubAcquisitionDocument document, string documentReference)
        {
            var commonCommandInfo = new CommonCommandCreationInfo
            {
                GeneratedByCostCentre = originationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = originationInfo.User.GetMasterDataRef(),
                GeneratedOnRoute = originationInfo.Route,
                DocumentReference = documentReference
            };

            var receptionGradingDocuments = new List<ReceptionGradingDocument>();
            foreach (var theBatch in document.CommodityBatches)
            {
                // The source document reference is the same on every iteration and links each new
                // grading document back to the hub acquisition document.
                var documentRef = document.GetDocumentRef();
                var batch = theBatch;
                var command = _receptionGradingDocumentCommandFactory.Create(commonCommandInfo, documentRef, batch);
                if (command == null)
                {
                    // Guid.Empty is used because the new document has no id yet; throwing abandons
                    // the whole call, including documents already built for earlier batches.
                    throw new WorkflowException(DocumentType.ReceptionGradingDocument, Guid.Empty, "ReceptionGrading_Create_Command cannot be null");
                }

                var receptionGradingDocument = new ReceptionGradingDocument();
                // The create command must be applied before any other command, since the later
                // steps read document state such as InspectionBatch.
                receptionGradingDocument.Apply(command);
                receptionGradingDocuments.Add(receptionGradingDocument);
            }

            return receptionGradingDocuments;
        }

        /// <summary>
        /// Unlike GenerateFromHubAcquisitionDocument, this requires a gate inspection, copies its
        /// properties, weighs each batch and submits each document as it is finished. A batch that
        /// is neither a ContainerBatch nor an OwnerBatch still gets its create command and
        /// properties applied, but is neither returned nor submitted.
        /// </summary>
        public List<ReceptionGradingDocument> GenerateFromInspectedHubAcqiusitionDocument(DocumentWorkflowOriginationInfo originationInfo,
            HubAcquisitionDocument document, string documentReference)
        {
            var commonCommandInfo = new CommonCommandCreationInfo
            {
                GeneratedByCostCentre = originationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = originationInfo.User.GetMasterDataRef(),
                GeneratedOnRoute = originationInfo.Route,
                DocumentReference = documentReference
            };

            var receptionGradingDocuments = new List<ReceptionGradingDocument>();

            //Load in the gate inspection
            var gateInspection = _gateInspectionRepository.GetFromHubAcquisitionDocument(document.GetDocumentRef());
            // Checked before any batch is processed, so a missing gate inspection produces no
            // documents; this throws a plain Exception rather than a WorkflowException.
            if (gateInspection == null)
            {
                throw new Exception("No gate inspection for hub acquisition document");
            }

            foreach (var theBatch in document.CommodityBatches)
            {
                var documentRef = document.GetDocumentRef();
                var batch = theBatch;
                var command = _receptionGradingDocumentCommandFactory.Create(commonCommandInfo, documentRef, batch);
                if (command == null)
                {
                    throw new WorkflowException(DocumentType.ReceptionGradingDocument, Guid.Empty, "ReceptionGrading_Create_Command cannot be null");
                }

                var receptionGradingDocument = new ReceptionGradingDocument();
                receptionGradingDocument.Apply(command);
                
                //carry across properties
                gateInspection.InspectionProperties.ForEach(p =>
                {
                    // Every gate inspection property is applied to every batch's document in the
                    // list's order; AddInspectionProperty returns the same instance, so
                    // reassigning the captured local inside the lambda keeps it pointing at the
                    // same document.
                    receptionGradingDocument = AddInspectionProperty(originationInfo, receptionGradingDocument, p.InspectionProperty, p.InspectedValue);
                });

                //Batch inspection weightment
                var weghingScale = WeighScaleRef.CreateEmpty();
                // A new id is generated per batch, so each batch's weighing workflow refers to a
                // distinct scale reference that is otherwise empty.
                weghingScale.Id = Guid.NewGuid();

                // A container batch is weighed as a single container using its overall net weight.
                var containerBatch = receptionGradingDocument.InspectionBatch as ContainerBatch;
                if (containerBatch != null)
                {
                    // The literal string becomes the documentReference of the weighing workflow's
                    // creation info, not of the grading document.
                    receptionGradingDocument = CreateBatchWeighingWorkflow(originationInfo, receptionGradingDocument, weghingScale, "Batch Inspection Weighing Document");
                    receptionGradingDocument = BatchWeighingWorkflowWeighContainer(originationInfo, receptionGradingDocument, containerBatch.ContainerInfo, containerBatch.OverallNetWeight);
                    // Weighing must run in this order: create the workflow, add container weights,
                    // then confirm.
                    receptionGradingDocument = ConfirmBatchWeighingWorkflow(originationInfo, receptionGradingDocument);
                    receptionGradingDocuments.Add(receptionGradingDocument);

                    // Each document is routed as soon as it is complete, so if a later batch
                    // throws, documents for earlier batches have already been sent.
                    SubmitChanges(receptionGradingDocument);
                }
                else
                {
                    // An owner batch is weighed one line item at a time, each line item adding one
                    // container weight to the same weighing workflow.
                    var owenrBatch = receptionGradingDocument.InspectionBatch as OwnerBatch;
                    if (owenrBatch != null)
                    {
                        receptionGradingDocument = CreateBatchWeighingWorkflow(originationInfo, receptionGradingDocument, weghingScale, "Batch Inspection Weighing Document");
                        foreach (var batchLineItem in owenrBatch.LineItems)
                        {
                            // The weight passed on combines the gross weight's unit with the net
                            // weight value; a line item whose gross weight unit is kilograms and
                            // whose net weight is 950 is recorded as 950 kilograms.
                            receptionGradingDocument = BatchWeighingWorkflowWeighContainer(originationInfo, receptionGradingDocument, batchLineItem.ContainerInfo, new Solnoto.Core.Domain.InventoryEntities.CommodityUnitOfMeasure(batchLineItem.GrossWeight.UnitOfMeasure, batchLineItem.NetWeight));
                        }
                        
                        // Confirmation comes after all line items, so an owner batch with no line
                        // items is confirmed without any container weights.
                        receptionGradingDocument = ConfirmBatchWeighingWorkflow(originationInfo, receptionGradingDocument);
                        receptionGradingDocuments.Add(receptionGradingDocument);

                        SubmitChanges(receptionGradingDocument);
                    }
                }
            }

            return receptionGradingDocuments;
        }

        /// <summary>
        /// Overload resolution picks the three-argument overload below for calls that omit the
        /// flag, so this one is reached only when the bool is passed explicitly; the flag is not
        /// read. Like the hub version, it creates one unsubmitted document per manifest batch.
        /// </summary>
        public List<ReceptionGradingDocument> GenerateFromVehicleManifest(DocumentWorkflowOriginationInfo originationInfo,
            VehicleManifest vehicleManifest, string documentReference, bool notInuse = true)
        {
            var commonCommandInfo = new CommonCommandCreationInfo
            {
                GeneratedByCostCentre = originationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = originationInfo.User.GetMasterDataRef(),
                GeneratedOnRoute = originationInfo.Route,
                DocumentReference = documentReference
            };

            var receptionGradingDocuments = new List<ReceptionGradingDocument>();

            var weighingDoc = vehicleManifest.InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument;
            var flatbedInpsectionWeighingDoc =
                vehicleManifest.InspectionWorkflowDocument as FlatbedInspectionWeighingWorkflowDocument;

            foreach (
                var theBatch in vehicleManifest.CommodityBatches)
            {
                    // Each document is linked back to the vehicle manifest rather than to a hub
                    // acquisition document.
                    var documentRef = vehicleManifest.GetDocumentRef();
                    var batch = theBatch;
                    var command = _receptionGradingDocumentCommandFactory.Create(commonCommandInfo, documentRef, batch);
                    if (command == null)
                    {
                        throw new WorkflowException(DocumentType.ReceptionGradingDocument, Guid.Empty, "ReceptionGrading_Create_Command cannot be null");
                    }

                    var receptionGradingDocument = new ReceptionGradingDocument();
                    receptionGradingDocument.Apply(command);
                    receptionGradingDocuments.Add(receptionGradingDocument);
            }

            return receptionGradingDocuments;
        }

        /// <summary>
        /// Creates a document for the first manifest batch only; remaining batches are ignored.
        /// With no batches, FirstOrDefault yields the default value, which is passed to the factory
        /// as it is.
        /// </summary>
        public List<ReceptionGradingDocument> GenerateFromVehicleManifest(DocumentWorkflowOriginationInfo originationInfo, VehicleManifest vehicleManifest,
            string documentReference)
        {
            var commonCommandInfo = new CommonCommandCreationInfo
            {
                GeneratedByCostCentre = originationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = originationInfo.User.GetMasterDataRef(),
                GeneratedOnRoute = originationInfo.Route,
                DocumentReference = documentReference
            };

            var receptionGradingDocuments = new List<ReceptionGradingDocument>();

            var weighingDoc = vehicleManifest.InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument;
            var flatbedInpsectionWeighingDoc =
                vehicleManifest.InspectionWorkflowDocument as FlatbedInspectionWeighingWorkflowDocument;

            var theBatch = vehicleManifest.CommodityBatches.FirstOrDefault();
            var documentRef = vehicleManifest.GetDocumentRef();
                var batch = theBatch;
                var command = _receptionGradingDocumentCommandFactory.Create(commonCommandInfo, documentRef, batch);
                if (command == null)
                {
                    throw new WorkflowException(DocumentType.ReceptionGradingDocument, Guid.Empty, "ReceptionGrading_Create_Command cannot be null");
                }

                var receptionGradingDocument = new ReceptionGradingDocument();
                receptionGradingDocument.Apply(command);
                receptionGradingDocuments.Add(receptionGradingDocument);

            return receptionGradingDocuments;
        }

        /// <summary>
        /// The command info carries only cost centre and user, with no route or document reference.
        /// The document is changed in place and returned for chaining.
        /// </summary>
        public ReceptionGradingDocument AddInspectionProperty(DocumentWorkflowOriginationInfo documentOriginationInfo,
            ReceptionGradingDocument document, CommodityInspectionPropertyRef inspectionProperty, string value)
        {
            var commonCommandInfo = new CommonCommandInfo()
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef(),
            };
            var command = _receptionGradingDocumentCommandFactory.AddInspectionProperty(document, commonCommandInfo, inspectionProperty, value);
            if (command == null)
            {
                throw new WorkflowException(DocumentType.ReceptionGradingDocument, Guid.Empty, "ReceptionGrading_Add_InspectionProperty_Command cannot be null");
            }
            document.Apply(command);
            return document;
        }

        /// <summary>
        /// Must be called before BatchWeighingWorkflowWeighContainer and
        /// ConfirmBatchWeighingWorkflow for the same document.
        /// </summary>
        public ReceptionGradingDocument CreateBatchWeighingWorkflow(DocumentWorkflowOriginationInfo documentOriginationInfo, 
            ReceptionGradingDocument document, WeighScaleRef weighingScale, string documentReference)
        {
            // Two info objects are needed: the creation info carries route and the weighing
            // workflow's reference, the plain info carries only cost centre and user.
            var commonCommandCreatinInfo = new CommonCommandCreationInfo()
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef(),
                GeneratedOnRoute = documentOriginationInfo.Route,
                DocumentReference = documentReference
            };
            var commonCommandInfo = new CommonCommandInfo()
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef(),
            };

            var relatedDocumentRef = document.GetDocumentRef();
            // The batch weighed is the one already held on the document, so the create command
            // must have been applied first.
            var batch = document.InspectionBatch;

            // The inspection type is fixed to ReceptionGradingBatchWeighing.
            var command = _receptionGradingDocumentCommandFactory.BatchInspectionWeighingCreate(document, commonCommandCreatinInfo, commonCommandInfo, relatedDocumentRef, weighingScale, InspectionType.ReceptionGradingBatchWeighing, batch);

            if (command == null)
            {
                throw new WorkflowException(DocumentType.ReceptionGradingDocument, Guid.Empty, "ReceptionGrading_BatchInspectionWeighing_Create_Command cannot be null");
            }
            document.Apply(command);

            return document;
        }

        /// <summary>
        /// Adds one container's net weight per call; the inspected hub path calls it once for a
        /// container batch and once per line item for an owner batch.
        /// </summary>
        public ReceptionGradingDocument BatchWeighingWorkflowWeighContainer(DocumentWorkflowOriginationInfo documentOriginationInfo,
            ReceptionGradingDocument document, ContainerInfo container, CommodityUnitOfMeasure netWeight)
        {
            var commonCommandInfo = new CommonCommandInfo()
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef(),
            };
            var command = _receptionGradingDocumentCommandFactory.BatchInspectionWeighingAddContainerWeight(document, commonCommandInfo, container, netWeight);
            if (command == null)
            {
                throw new WorkflowException(DocumentType.ReceptionGradingDocument, Guid.Empty, "ReceptionGrading_BatchInspectionWeighing_AddContainerWeight_Command cannot be null");
            }
            document.Apply(command);
            return document;
        }

        /// <summary>
        /// Closes the weighing started by CreateBatchWeighingWorkflow after all container weights
        /// have been added.
        /// </summary>
        public ReceptionGradingDocument ConfirmBatchWeighingWorkflow(DocumentWorkflowOriginationInfo documentOriginationInfo,
            ReceptionGradingDocument document)
        {
            var commonCommandInfo = new CommonCommandInfo()
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef(),
            };

            var command = _receptionGradingDocumentCommandFactory.BatchInspectionWeighingConfirm(document, commonCommandInfo);

            if (command == null)
            {
                throw new WorkflowException(DocumentType.ReceptionGradingDocument, Guid.Empty, "ReceptionGrading_BatchInspectionWeighing_Confirm_Command cannot be null");
            }

            document.Apply(command);

            return document;
        }

        /// <summary>
        /// gradingStatus defaults to true and is passed to the factory unchanged, including null.
        /// </summary>
        public ReceptionGradingDocument Grade(DocumentWorkflowOriginationInfo documentOriginationInfo,
            ReceptionGradingDocument document, CommodityGradeRef grade, bool? gradingStatus = true)
        {
            var commonCommandInfo = new CommonCommandInfo()
            {
                GeneratedByCostCentre = documentOriginationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentOriginationInfo.User.GetMasterDataRef(),
            };
            var command = _receptionGradingDocumentCommandFactory.Grade(document, commonCommandInfo, grade, gradingStatus);
            if (command == null)
            {
                throw new WorkflowException(DocumentType.ReceptionGradingDocument, Guid.Empty, "ReceptionGrading_Grade_Command cannot be null");
            }
            document.Apply(command);
            return document;
        }

        /// <summary>
        /// The document decides what goes into the envelope; the router then sends it on. Within
        /// this class only the inspected hub path calls this, so documents from the other generate
        /// methods are sent only when a caller invokes it.
        /// </summary>
        public void SubmitChanges(ReceptionGradingDocument document)
        {
            CommandEnvelope commandEnvelope = document.GenerateCommandEnvelope();
            _commandEnvelopeRouter.RouteCommandEnvelope(commandEnvelope);
        }

        public InspectionPropertiesNote GenerateInspectionDocumentWithReference(ReceptionGradingDocument document)
        {
            // The lookup service returns a template keyed by the document and the printable type.
            var generatedReference = _printableDocumentReferenceLookupService.GetNextReference(document.GetDocumentRef(),
                                                                                               PrintableDocumentType.InspectionDocument);
            // string.Format fills placeholder {0} with the issuer cost centre name, so a template
            // "INS-{0}-0001" with cost centre "Central" becomes "INS-Central-0001"; a template
            // without placeholders is returned unchanged, and one with unbalanced braces throws
            // FormatException.
            generatedReference = string.Format(generatedReference, document.DocumentIssuerCostCentre.CostCentreName);
            var ipDocument = document.GenerateInspectionPropertiesNote();
            // The reference is set on the note built by the document, not stored on the grading
            // document itself.
            ipDocument.InspectionDocumentReference = generatedReference;
            return ipDocument;
        }

        public GoodsReceivedNote GenerateOwnerGrnWithReference(ReceptionGradingDocument document)
        {
            var generatedReference = _printableDocumentReferenceLookupService.GetNextReference(document.GetDocumentRef(),
                                                                                               PrintableDocumentType.Grn);
            // Same reference pattern as the inspection note, using the GRN document type, with the
            // result stored as the GRN number.
            generatedReference = string.Format(generatedReference, document.DocumentIssuerCostCentre.CostCentreName);
            var grn = document.GenerateGoodsReceivedNote();
            grn.GrnNumber = generatedReference;
            return grn;
        }
    }
}

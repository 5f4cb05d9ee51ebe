/*
 * Builds and advances field acquisition documents for purchases from farmers or cooperatives. At
 * each step it asks a command factory for a command and applies that command to the document in
 * memory. The two create methods return a new document with the create command applied. The
 * weighing and confirm methods take an existing document, apply one more command and return that
 * same instance. Nothing leaves the process until SubmitChanges asks the document for a command
 * envelope and hands it to the outgoing router.
 */
using System;
using Solnoto.Core.ClientApp;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory;
using PurchaseNoteDCF = Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Workflow.WorkflowShared;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.InventoryEntities;

namespace Solnoto.Core.Workflow.Acquisition
{
    /// <summary>
    /// The class itself does not enforce the order of the weighing and confirm steps; whatever
    /// checks exist sit in the factory or in the document's Apply.
    /// </summary>
    public class FieldAcquisitionDocumentWorkflow : IFieldAcquisitionDocumentWorkflow
    {
        /// <summary>
        /// Builds every command this workflow applies; a null result from it at any step becomes a
        /// WorkflowException.
        /// </summary>
        private readonly IAcquistionDocumentCommandFactory _acquistionDocumentCommandFactory;
        /// <summary>
        /// Used only by SubmitChanges; no other method sends anything.
        /// </summary>
        private readonly IOutgoingCommandEnvelopeRouter _commandEnvelopeRouter;

        /// <summary>
        /// Stores both dependencies as given, with no null checks, so a missing dependency fails on
        /// first use.
        /// </summary>
        public FieldAcquisitionDocumentWorkflow(IAcquistionDocumentCommandFactory acquistionDocumentCommandFactory,
            IOutgoingCommandEnvelopeRouter commandEnvelopeRouter)
        {
            _acquistionDocumentCommandFactory = acquistionDocumentCommandFactory;
            _commandEnvelopeRouter = commandEnvelopeRouter;

        }

        /// <summary>
        /// Takes both originationInfo and separate route, centre and clerk entities; the
        /// originator's cost centre and user stamp the command, while the entities supply the
        /// references the document records.
        /// </summary>
        public FieldAcquisitionDocument CreateForFarmer(DocumentWorkflowOriginationInfo originationInfo,
            string documentReference,
            Farmer farmer,Route route,Centre centre, PurchasingClerk purchasingClerk, 
            string deliveredBy, AcquisitionType acquisitionType, AcquisitionPurchaseType purchaseType
            ,double? longitude, double? latitude)
        {
            // The command carries Guid.Empty as the document id because no document exists yet at
            // this point.
            if (originationInfo.CostCentre.CostCentreType != CostCentreType.PurchasingClerk)
                throw new WorkflowException(DocumentType.FieldAcquisitionDocument, Guid.Empty,
                    "CreateAcquisitionDocumentCommand must be created by a Purchasing clerk");
            // This validates the originator's route, not the route parameter; the route parameter
            // is what actually goes into the command, so the two can differ without being caught
            // here.
            if (originationInfo.Route == RouteRef.CreateEmpty())
                throw new WorkflowException(DocumentType.FieldAcquisitionDocument, Guid.Empty,
                    "Invalid Route for field acquisition document");

            // GeneratedOnRoute is set only in the farmer path; CreateForCoop leaves it at its
            // default.
            var commonCommandInfo = new PurchaseNoteDCF.CommonCommandCreationInfo()
            {
                DocumentReference = documentReference,
                GeneratedByCostCentre = originationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = originationInfo.User.GetMasterDataRef(),
                GeneratedOnRoute = route.GetMasterDataRef(),
            };

            // Produces the same reference as GeneratedOnRoute above, passed again as the
            // document's own route.
            var routeRef = route.GetMasterDataRef();
            var centreRef = centre.GetMasterDataRef();
            var farmerRef = farmer.GetMasterDataRef();
            var ccRef = purchasingClerk.GetMasterDataRef();

            // The supplier name comes from the farmer's master data reference, while the id comes
            // from the entity; SupplierType.Farmer marks the supplier kind for later steps.
            var acqDetail = new AcquisitionDetails(farmerRef.Name, acquisitionType, purchaseType, SupplierType.Farmer, farmer.Id, deliveredBy);

            var command = _acquistionDocumentCommandFactory
                .Create(commonCommandInfo, acqDetail, routeRef, centreRef, ccRef, longitude, latitude);

            // Checked before a document is constructed, so a failed create leaves nothing
            // half-built.
            if (command == null)
                throw new WorkflowException(DocumentType.FieldAcquisitionDocument, Guid.Empty, "CreateAcquisitionDocumentCommand cannot be null");

            // A fresh document has no state until Apply runs the create command against it.
            var acquisitionDocument = new FieldAcquisitionDocument();
            acquisitionDocument.Apply(command);
            return acquisitionDocument;

        }

        /// <summary>
        /// Unlike CreateForFarmer, this path has no cost centre type check and no route check, so
        /// any originator and route are accepted.
        /// </summary>
        public FieldAcquisitionDocument CreateForCoop(DocumentWorkflowOriginationInfo originationInfo,
            string documentReference,
            Cooperative coop, Route route, Centre centre, PurchasingClerk purchasingClerk, 
            string deliveredBy, AcquisitionType acquisitionType, AcquisitionPurchaseType purchaseType
            , double? longitude, double? latitude)
        {
            var commonCommandInfo = new PurchaseNoteDCF.CommonCommandCreationInfo()
            {
                DocumentReference = documentReference,
                GeneratedByCostCentre = originationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = originationInfo.User.GetMasterDataRef(),
            };

            // The name is read directly from coop.Name rather than from a master data reference.
            var acqDetail = new AcquisitionDetails(coop.Name, acquisitionType, purchaseType, SupplierType.Cooperative, coop.Id, deliveredBy);
            var routeRef = route.GetMasterDataRef();
            var centreRef = centre.GetMasterDataRef();
            var ccRef = purchasingClerk.GetMasterDataRef();

            var command = _acquistionDocumentCommandFactory
                .Create(commonCommandInfo, acqDetail
                , routeRef, centreRef, ccRef, longitude, latitude);

            if (command == null)
                throw new WorkflowException(DocumentType.FieldAcquisitionDocument, Guid.Empty, "CreateAcquisitionDocumentCommand cannot be null");

            var acquisitionDocument = new FieldAcquisitionDocument();
            acquisitionDocument.Apply(command);
            return acquisitionDocument;
        }


        /// <summary>
        /// Starts the weighing stage, using the container the commodity is weighed in, and mutates
        /// and returns the same document instance.
        /// </summary>
        public FieldAcquisitionDocument BeginCommodityWeighing(FieldAcquisitionDocument acquisitionDocument,
            DocumentWorkflowInfo documentWorkflowInfo, ContainerInfo weighingContainerInfo )
        {
            // CommonCommandInfo, not the creation variant, is used here and below; these commands
            // have no document reference because the document already exists.
            var commonCommandInfo = new PurchaseNoteDCF.CommonCommandInfo
            {
                GeneratedByCostCentre = documentWorkflowInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentWorkflowInfo.User.GetMasterDataRef()
            };

            var fieldAcquisitionDocumentAddInspectionWorkflowLineItemCommand =
                _acquistionDocumentCommandFactory
                    .CreateWeighWorkflowCommand(acquisitionDocument, commonCommandInfo,weighingContainerInfo);

            // From here on the exception carries acquisitionDocument.Id, so failures can be traced
            // to the document.
            if (fieldAcquisitionDocumentAddInspectionWorkflowLineItemCommand == null)
                throw new WorkflowException(DocumentType.FieldAcquisitionDocument, acquisitionDocument.Id,
                    "CreateAcquisitionDocumentWeighingWorkflowCommand cannot be null");
            acquisitionDocument.Apply(fieldAcquisitionDocumentAddInspectionWorkflowLineItemCommand);
            return acquisitionDocument;
        }

        /// <summary>
        /// Records one weighing: the grade is passed as a reference, and the gross weight, shipping
        /// container and harvest date go to the factory unchanged.
        /// </summary>
        public FieldAcquisitionDocument RecordCommodityWeighing(FieldAcquisitionDocument acquisitionDocument,
            DocumentWorkflowInfo documentWorkflowInfo, CommodityGrade commodityGrade,
            CommodityUnitOfMeasure grossWeight, ContainerInfo shippingContainerInfo, DateTime harvestDate)
        {
            var commonCommandInfo = new PurchaseNoteDCF.CommonCommandInfo
            {
                GeneratedByCostCentre = documentWorkflowInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentWorkflowInfo.User.GetMasterDataRef()
            };

            // Converts the grade entity to the reference form the factory expects.
            var commodityGradeRef = commodityGrade.GetCommodityGradeRef();

            var fieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand =
                _acquistionDocumentCommandFactory
                    .WeighingWorkflowLineItemCommand(acquisitionDocument, commonCommandInfo, grossWeight,
                        commodityGradeRef,shippingContainerInfo,harvestDate);

            if (fieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand == null)
                throw  new WorkflowException(DocumentType.FieldAcquisitionDocument, acquisitionDocument.Id,
                    "AcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand cannot be null");
            acquisitionDocument.Apply(fieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand);
            return acquisitionDocument;
        }

        /// <summary>
        /// Asks the factory for the command that closes the weighing stage and applies it to the
        /// same instance.
        /// </summary>
        public FieldAcquisitionDocument ConfirmCommodityWeighing(FieldAcquisitionDocument acquisitionDocument, DocumentWorkflowInfo documentWorkflowInfo)
        {
            var commonCommandInfo = new PurchaseNoteDCF.CommonCommandInfo
            {
                GeneratedByCostCentre = documentWorkflowInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentWorkflowInfo.User.GetMasterDataRef()
            };

            var fieldAcquisitionDocumentConfirmWeighingWorkflowCommand =
                _acquistionDocumentCommandFactory
                    .ConfirmWeighingWorkflowCommand(acquisitionDocument, commonCommandInfo);

            if (fieldAcquisitionDocumentConfirmWeighingWorkflowCommand == null)
                throw new WorkflowException(DocumentType.FieldAcquisitionDocument, acquisitionDocument.Id,
                    "AcquisitionDocumentConfirmWeighingWorkflow cannot be null");
            acquisitionDocument.Apply(fieldAcquisitionDocumentConfirmWeighingWorkflowCommand);
            return acquisitionDocument;
        }

        /// <summary>
        /// Confirms the whole document; like the other steps it changes only the in-memory document
        /// until SubmitChanges runs.
        /// </summary>
        public FieldAcquisitionDocument Confirm(FieldAcquisitionDocument acquisitionDocument, DocumentWorkflowInfo documentWorkflowInfo)
        {
            var commonCommandInfo = new PurchaseNoteDCF.CommonCommandInfo
            {
                GeneratedByCostCentre = documentWorkflowInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentWorkflowInfo.User.GetMasterDataRef()
            };
            var confirmAcquisitionDocumentCommand = _acquistionDocumentCommandFactory
                    .ConfirmCommand(acquisitionDocument, commonCommandInfo);

            if (confirmAcquisitionDocumentCommand == null)
                throw new WorkflowException(DocumentType.FieldAcquisitionDocument, acquisitionDocument.Id, "ConfirmAcquisitionDocumentCommand cannot be null");
            acquisitionDocument.Apply(confirmAcquisitionDocumentCommand);
            return acquisitionDocument;
        }


        /// <summary>
        /// Call once all steps have been applied; the envelope is built from the document at call
        /// time, so steps applied after this are not included.
        /// </summary>
        public void SubmitChanges(FieldAcquisitionDocument acquisitionDocument)
        {
            var commandEnvelope = acquisitionDocument.GenerateCommandEnvelope();
            // The router receives the whole envelope in a single call; this method adds nothing of
            // its own to it.
            _commandEnvelopeRouter.RouteCommandEnvelope(commandEnvelope);
        }
    }
}

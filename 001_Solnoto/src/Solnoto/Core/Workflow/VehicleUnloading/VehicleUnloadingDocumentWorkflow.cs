/*
 * Builds vehicle unloading documents by getting commands from a command factory and applying them
 * to a VehicleUnloadingDocument object. Three creation methods share one body and differ only in
 * the VehicleUnloadingTransferType passed to the factory: ForSale, ToOtherVehicle or ToOtherHub.
 * AddVehicleUnloadingDetails and Confirm each apply one command to an existing document and return
 * that same document. Nothing is passed on until SubmitChanges asks the document for a command
 * envelope and routes it through the outgoing router. A null command from the factory always ends
 * in a WorkflowException rather than a silent no-op.
 */
using System;
using Solnoto.Core.ClientApp;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleUnloadingCommands;
using Solnoto.Core.Workflow.WorkflowShared;
using Solnoto.Core.Domain.InventoryEntities;

namespace Solnoto.Core.Workflow.VehicleUnloading
{
    public class VehicleUnloadingDocumentWorkflow : IVehicleUnloadingDocumentWorkflow
    {
        private readonly IOutgoingCommandEnvelopeRouter _outgoingCommandEnvelopeRouter;
        /// <summary>
        /// Every command applied here comes from this factory, including the transfer type that
        /// tells the creation methods apart.
        /// </summary>
        private readonly IVehicleUnloadingDocumentCommandFactory _unloadingDocumentCommandFactory;
        public VehicleUnloadingDocumentWorkflow(IOutgoingCommandEnvelopeRouter outgoingCommandEnvelopeRouter, IVehicleUnloadingDocumentCommandFactory unloadingDocumentCommandFactory)
        {
            _outgoingCommandEnvelopeRouter = outgoingCommandEnvelopeRouter;
            _unloadingDocumentCommandFactory = unloadingDocumentCommandFactory;
        }

        /// <summary>
        /// Creates a document with transfer type ForSale; unlike vehicle loading, no route or
        /// centre is passed to the factory, only the transporter and clerk references and the
        /// optional coordinates.
        /// </summary>
        public VehicleUnloadingDocument CreateForSale(DocumentWorkflowOriginationInfo originationInfo, string documentReference,
                                                        Transporter transporter, PurchasingClerk clerk, double? longitude, double? lattitude)
        {
            // The route from the origination info is copied as it is, while cost centre and user
            // become master-data references; the document reference is set only at creation.
            var commonCommandCreationInfo = new CommonCommandCreationInfo
                                                {
                                                    DocumentReference = documentReference,
                                                    GeneratedByCostCentre = originationInfo.CostCentre.GetMasterDataRef(),
                                                    GeneratedByUser = originationInfo.User.GetMasterDataRef(),
                                                    GeneratedOnRoute = originationInfo.Route
                                                };

            var createCommand= _unloadingDocumentCommandFactory.Create(commonCommandCreationInfo, transporter.GetTransporterRef(),
                                                         clerk.GetMasterDataRef(), VehicleUnloadingTransferType.ForSale, longitude, lattitude);

            // The exception carries Guid.Empty because no document has been created yet; the later
            // steps in this class pass the document Id instead.
            if (createCommand == null)
                throw new WorkflowException(DocumentType.VehicleUnloadingDocument, Guid.Empty,"Create vehicle unloading document command be null");

            
            // A new empty document receives the creation command before it is returned to the
            // caller.
            var unloadingDocument = new VehicleUnloadingDocument();
            unloadingDocument.Apply(createCommand);

            return unloadingDocument;


        }



        /// <summary>
        /// Same steps as CreateForSale except that the factory is told ToOtherVehicle.
        /// </summary>
        public VehicleUnloadingDocument CreateForOtherVehicle(DocumentWorkflowOriginationInfo originationInfo, 
                                                                string documentReference, Transporter transporter, PurchasingClerk clerk, 
                                                                double? longitude, double? lattitude)
        {
            var commonCommandCreationInfo = new CommonCommandCreationInfo
            {
                DocumentReference = documentReference,
                GeneratedByCostCentre = originationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = originationInfo.User.GetMasterDataRef(),
                GeneratedOnRoute = originationInfo.Route
            };

            var createCommand = _unloadingDocumentCommandFactory.Create(commonCommandCreationInfo, transporter.GetTransporterRef(),
                                                        clerk.GetMasterDataRef(), VehicleUnloadingTransferType.ToOtherVehicle, longitude, lattitude);

             if (createCommand == null)
                throw new WorkflowException(DocumentType.VehicleUnloadingDocument, Guid.Empty,"Create vehicle unloading document command be null");

            var unloadingDocument = new VehicleUnloadingDocument();
            unloadingDocument.Apply(createCommand);

            return unloadingDocument;
        }

        /// <summary>
        /// Same steps again with ToOtherHub; a change to the creation info or the null check has to
        /// be made in all three creation methods to keep them alike.
        /// </summary>
        public VehicleUnloadingDocument CreateForOtherHub(DocumentWorkflowOriginationInfo originationInfo, 
                                                            string documentReference, Transporter transporter, PurchasingClerk clerk,
                                                            double? longitude, double? lattitude)
        {
            var commonCommandCreationInfo = new CommonCommandCreationInfo
            {
                DocumentReference = documentReference,
                GeneratedByCostCentre = originationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = originationInfo.User.GetMasterDataRef(),
                GeneratedOnRoute = originationInfo.Route
            };

            var createCommand = _unloadingDocumentCommandFactory.Create(commonCommandCreationInfo, transporter.GetTransporterRef(),
                                                        clerk.GetMasterDataRef(), VehicleUnloadingTransferType.ToOtherHub, longitude, lattitude);

            if (createCommand == null)
                throw new WorkflowException(DocumentType.VehicleUnloadingDocument, Guid.Empty, "Create vehicle unloading document command be null");
            
            var unloadingDocument = new VehicleUnloadingDocument();
            unloadingDocument.Apply(createCommand);

            return unloadingDocument;
        }


        

        /// <summary>
        /// Adds one details entry: grossValue and grade are passed as given, price may be null, and
        /// comment defaults to an empty string when the caller omits it.
        /// </summary>
        public VehicleUnloadingDocument AddVehicleUnloadingDetails(VehicleUnloadingDocument vehicleUnloadingDocument, DocumentWorkflowInfo documentWorkflowInfo,
                                                    CommodityUnitOfMeasure grossValue, CommodityGradeRef grade, decimal? price, string comment = "")
        {
            var commonInfo = new CommonCommandInfo
            {
                GeneratedByCostCentre = documentWorkflowInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentWorkflowInfo.User.GetMasterDataRef()
            };

            // The factory returns one command here, applied directly; there is no ordering step
            // like the one used for loading line items.
            var command = _unloadingDocumentCommandFactory.CreateAddVehicleUnloadingDocumentDetailsCommands(vehicleUnloadingDocument, commonInfo,
                                                                                    grossValue, grade, price, comment);

            // The document Id is included in the exception so the failing document can be
            // identified.
            if (command == null)
                throw new WorkflowException(DocumentType.VehicleUnloadingDocument, vehicleUnloadingDocument.Id, "AddVehicleUnloadingDocumentDetailsCommand cannot be null");

            vehicleUnloadingDocument.Apply(command);

            return vehicleUnloadingDocument;
        }
        /// <summary>
        /// Confirmation is built from the document and the acting cost centre and user only.
        /// </summary>
        public VehicleUnloadingDocument Confirm(VehicleUnloadingDocument document, DocumentWorkflowInfo documentWorkflowInfo)
        {
            var commonInfo = new CommonCommandInfo
            {
                GeneratedByCostCentre = documentWorkflowInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentWorkflowInfo.User.GetMasterDataRef()
            };

            ConfirmVehicleUnloadingDocumentCommand command = _unloadingDocumentCommandFactory.CreateConfirmCommand(document, commonInfo);

            if (command == null)
                throw new WorkflowException(DocumentType.VehicleUnloadingDocument, document.Id, "Confirm Vehicle Unloading Document Cannot be null");

            document.Apply(command);

            return document;
        }

        #region IVehicleUnloadingDocumentWorkflow Members

        /// <summary>
        /// Reads the document's command envelope and routes it; this is the only point where
        /// changes made by the other methods leave the workflow.
        /// </summary>
        public void SubmitChanges(VehicleUnloadingDocument vehicleUnloadingDocument)
        {
            var commandEnvelope = vehicleUnloadingDocument.GenerateCommandEnvelope();
            _outgoingCommandEnvelopeRouter.RouteCommandEnvelope(commandEnvelope);
        }

        #endregion
    }
}

/*
 * Builds vehicle loading documents by turning caller input into commands from a command factory
 * and applying each command to a VehicleLoadingDocument object. Create starts a new document from
 * a creation command, AddLineItem applies a batch of line-item commands in their execution order,
 * and Confirm applies one confirmation command; each returns the document it worked on. Those
 * three calls only act on the document object, and only SubmitChanges hands anything on, by asking
 * the document for a command envelope and passing it to the outgoing router. A null result from
 * the factory ends in a WorkflowException instead of applying nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.ClientApp;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands;
using Solnoto.Core.Workflow.WorkflowShared;

namespace Solnoto.Core.Workflow.VehicleLoad
{
    public class VehicleLoadingDocumentWorkflow : IVehicleLoadingDocumentWorkflow
    {
        /// <summary>
        /// Source of every command this workflow applies; the workflow never builds a command
        /// itself, so command content is decided by the factory.
        /// </summary>
        private readonly IVehicleLoadingDocumentCommandFactory _loadingDocumentCommandFactory;
        private readonly IOutgoingCommandEnvelopeRouter _outgoingCommandEnvelopeRouter;

        public VehicleLoadingDocumentWorkflow(IVehicleLoadingDocumentCommandFactory loadingDocumentCommandFactory, IOutgoingCommandEnvelopeRouter outgoingCommandEnvelopeRouter)
        {
            _loadingDocumentCommandFactory = loadingDocumentCommandFactory;
            _outgoingCommandEnvelopeRouter = outgoingCommandEnvelopeRouter;
        }

        public VehicleLoadingDocument Create(DocumentWorkflowOriginationInfo originationInfo, string documentReference,
                                             Transporter transporter, Route route, Centre centre, PurchasingClerk clerk, double? longitude, double? lattitude)
        {
            // The cost centre and user are reduced to master-data references while the route from
            // the origination info is passed on as it is; the document reference is set only here,
            // since the later steps set none.
            var commonInfo = new CommonCommandCreationInfo
            {
                DocumentReference = documentReference,
                GeneratedByCostCentre = originationInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = originationInfo.User.GetMasterDataRef(),
                GeneratedOnRoute = originationInfo.Route                
            };

            // Every master-data argument is reduced to a reference before the factory sees it, and
            // longitude and latitude stay nullable and are passed through untouched.
            CreateVehicleLoadingDocumentCommand command=_loadingDocumentCommandFactory.Create(commonInfo, transporter.GetTransporterRef(), route.GetMasterDataRef(),
                                                                                                centre.GetMasterDataRef(), clerk.GetMasterDataRef(), longitude, lattitude);

            // The exception carries Guid.Empty because no document exists yet at this point.
            if (command == null)
                throw new WorkflowException(DocumentType.VehicleLoadingDocument, Guid.Empty, "CreateVehicleLoadingDocumentCommand cannot be null");

            var loadingDocument = new VehicleLoadingDocument();
            loadingDocument.Apply(command);

            return loadingDocument;
        }


        public VehicleLoadingDocument AddLineItem(VehicleLoadingDocument vehicleLoadingDocument,
                                                  DocumentWorkflowInfo documentWorkflowInfo,CommodityBatchType commodityBatchType, List<FieldAcquisitionDocument> acquisitionDocumentsToLoad)
        {
            var commonInfo= new CommonCommandInfo
            {
                GeneratedByCostCentre = documentWorkflowInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentWorkflowInfo.User.GetMasterDataRef()
            };

            // The factory can return several commands for one call, given both the document and
            // the list of acquisition documents to load.
            var commands=_loadingDocumentCommandFactory.CreateAddVehicleLoadingDocumentLineItemCommands(vehicleLoadingDocument,
                                                                                                            commonInfo,
                                                                                                            commodityBatchType, acquisitionDocumentsToLoad);

            // A null result is rejected, but an empty list passes the check and applies nothing.
            if (commands == null)
                throw new WorkflowException(DocumentType.VehicleLoadingDocument, Guid.Empty, "AddVehicleLoadingDocumentLineItemCommand cannot be null");

            // Commands are applied in ascending DocumentCommandExecutionOrder, not factory order;
            // for orders 2, 1, 1 the two commands with 1 go first, in the order the factory gave
            // them because OrderBy is stable, then the one with 2.
            foreach (var command in commands.OrderBy(o=>o.DocumentCommandExecutionOrder))
                vehicleLoadingDocument.Apply(command);

            // The same instance that was passed in is returned, so a caller holding the argument
            // already holds the result.
            return vehicleLoadingDocument;
        }

        public VehicleLoadingDocument Confirm(VehicleLoadingDocument vehicleLoadingDocument, DocumentWorkflowInfo documentWorkflowInfo)
        {
            var commonInfo = new CommonCommandInfo
            {
                GeneratedByCostCentre = documentWorkflowInfo.CostCentre.GetMasterDataRef(),
                GeneratedByUser = documentWorkflowInfo.User.GetMasterDataRef()
            };

            ConfirmVehicleLoadingDocumentCommand command =_loadingDocumentCommandFactory.CreateConfirmCommand(vehicleLoadingDocument, commonInfo);

            if (command == null)
                throw new WorkflowException(DocumentType.VehicleLoadingDocument, Guid.Empty, "ConfirmVehicleLoadingDocumentCommand cannot be null");

            vehicleLoadingDocument.Apply(command);

            return vehicleLoadingDocument;
        }

        #region IVehicleLoadingDocumentWorkflow Members

        public void SubmitChanges(VehicleLoadingDocument vehicleLoadingDocument)
        {
            var commandEnvelope = vehicleLoadingDocument.GenerateCommandEnvelope();
            _outgoingCommandEnvelopeRouter.RouteCommandEnvelope(commandEnvelope);
        }

        #endregion
    }
}

/*
 * Models a hub acquisition document: commodity taken in at a hub, weighed through one or more
 * inspection workflows, and then confirmed so that a transporter GRN can be issued. Commands enter
 * through Apply, which passes each one to a private handler and records it with
 * AddCommandToExecute only if the handler does not throw. Every handler except creation requires
 * Status New, and confirmation moves the document to Confirmed, after which no handler accepts a
 * command. Workflow commands are checked at document level and then forwarded to the workflow
 * whose Id matches. The weight, container and grade members read their values from the workflows
 * and the batches inside them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands;
using AcquisitionDetails = Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.AcquisitionDetails;
using Solnoto.Core.Utility;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments
{
    public class HubAcquisitionDocument : SourcingDocument
    {
        /// <summary>
        /// Constructs a new hub acquisition document
        /// </summary>
        public HubAcquisitionDocument() : base(default(Guid)) 
        {
            // Both lists start empty rather than null, so the Any/First/FirstOrDefault calls below
            // work before any workflow exists; Id stays the default Guid until the create command
            // sets it.
            LineItems =  new List<HubAcquisitionDocumentLineItem>();
            InspectionWorkflowDocuments = new List<InspectionWorkflowDocument>();
        }

        /// <summary>
        /// Returns the hub acquisition document type
        /// </summary>
        public override DocumentType DocumentType
        {
            get { return DocumentType.HubAcquisitionDocument; }
        }

        /// <summary>
        /// Clerk to which commodity has been acquired
        /// </summary>
        public UserRef Clerk { get; set; }

       /// <summary>
        /// Transporter to which commodity has been delivered
        /// </summary>
        public TransporterRef Transporter { get; set; }

        /// <summary>
        /// Details of aquisition route etc.
        /// </summary>
        public AcquisitionDetails AcquisitionDetails { get; set; }

        /// <summary>
        /// Hub to which the products are aquired to
        /// </summary>
        public CostCentreRef AcquisitionHub { get; set; }

        /// <summary>
        /// Liste acquired products
        /// </summary>
        public List<HubAcquisitionDocumentLineItem> LineItems { get; set; }

        /// <summary>
        /// A list of weigh bridge workflows that govern the acquisition process
        /// </summary>
        public List<InspectionWorkflowDocument> InspectionWorkflowDocuments { get; set; }

        /// <summary>
        /// Commodity Bathches captured from assoicated workflows
        /// </summary>
        public List<CommodityBatch> CommodityBatches
        {
            // A new list is projected from the workflows on every read, one InspectedBatch per
            // workflow in workflow order, so adding to the returned list does not change the
            // document.
            get { return InspectionWorkflowDocuments.Select(n => n.InspectedBatch).ToList(); }
        }

        /// <summary>
        /// Set to New by the create command and to Confirmed by the confirm command; every handler
        /// except creation checks this value before acting.
        /// </summary>
        public HubAcquisitionDocumentStatus Status { get; set; }

        public int NoOfContainers
        {
            get {
                // Only the first workflow is read; container counts on later workflows are not
                // included, and zero is returned when there are no workflows.
                var res = InspectionWorkflowDocuments.FirstOrDefault() as WeighbridgeInspectionWeighingWorkflowDocument;
                // If the first workflow is a flatbed workflow the cast yields null and the count
                // is 0. Example: a first weighbridge workflow with line items holding 2 and 3
                // containers returns 5.
                if (res != null) {
                var wfls = res.WeighingWorkflowLineItems;
                if (wfls.Any()) {
                    var shippingContainerInfos =
                        wfls.Select(o => o.ShippingContainerInfo).ToList();
                    if (shippingContainerInfos.Any()) {
                        return
                            shippingContainerInfos.Sum(p => p.NoContainers);
                    }
                }
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the first line item's container info from the first workflow:
        /// ShippingContainerInfo for a weighbridge workflow, WeighingContainerInfo for a flatbed
        /// one.
        /// </summary>
        public ContainerInfo ContainerInfo {
            get {
                var res = InspectionWorkflowDocuments.FirstOrDefault() as WeighbridgeInspectionWeighingWorkflowDocument;
                if (res != null) {
                    var wfls = res.WeighingWorkflowLineItems;
                    if (wfls.Any()) {
                        var shippingContainerInfos =
                            wfls.Select(o => o.ShippingContainerInfo).ToList();
                        if (shippingContainerInfos.Any()) {
                            var s = shippingContainerInfos.FirstOrDefault();
                            if (s != null) {
                                return s;
                            }
                        }
                    }
                }
                else {
                    // Reached only when the first workflow is not a weighbridge workflow; an empty
                    // weighbridge workflow goes straight to the fallback below instead.
                    var res1 = InspectionWorkflowDocuments.FirstOrDefault() as FlatbedInspectionWeighingWorkflowDocument;
                    if (res1 != null) {
                        var wfls = res1.WeighingWorkflowLineItems;
                        if (wfls.Any()) {
                            var shippingContainerInfos =
                                wfls.Select(o => o.WeighingContainerInfo).ToList();
                            if (shippingContainerInfos.Any()) {
                                var s = shippingContainerInfos.FirstOrDefault();
                                if (s != null) {
                                    return s;
                                }
                            }
                        }
                    }
                }
                // Fallback when there is no workflow, no line item or no container info, so
                // callers receive an object rather than null.
                return new ContainerInfo();
            }
        }

        public CommodityUnitOfMeasure NetWeight()
        {
            // Empty batch list returns the empty measure, which also keeps the First() call below
            // from throwing.
            if(!CommodityBatches.Any())
				return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
            // Every batch must implement IAcquisitionBatch, otherwise Cast throws
            // InvalidCastException while enumerating.
            var nm = CommodityBatches.Cast<IAcquisitionBatch>().First();
            var uom = nm.OverallNetWeight.UnitOfMeasure;
            // Values are summed without conversion and labelled with the first batch's unit.
            // Example: batches of 1200 and 800 give 2000 in that unit.
            return new CommodityUnitOfMeasure(uom, CommodityBatches.Cast<IAcquisitionBatch>().Sum(n =>n.OverallNetWeight.Value));
        }

        public CommodityUnitOfMeasure WeighBridgeContainerTareWeight()
        {
            // Only a document whose first workflow is a weighbridge workflow has a container tare;
            // flatbed or no workflow gives the empty measure.
            if (WeighMethod() == WeighType.WeighBridge) {
                if (!InspectionWorkflowDocuments.Any())
                    return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
                var weighbridgeweighingdoc = InspectionWorkflowDocuments.First() as WeighbridgeInspectionWeighingWorkflowDocument;
                if(weighbridgeweighingdoc == null)
                    return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
                // The null check below covers a workflow that has no line items.
                var wfls = weighbridgeweighingdoc.WeighingWorkflowLineItems.FirstOrDefault();
                if(wfls == null)
                    return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
                // Uses the first line item only and is always labelled Kilos. Example: a tare of
                // 2200 kg per container with 2 containers gives 4400 kg.
                var uom = CommodityUnitOfMeasureType.Kilos;
                return new CommodityUnitOfMeasure(uom,
                    wfls.ShippingContainerInfo.ContainerTareValueKilos*wfls.ShippingContainerInfo.NoContainers);
            }
            return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
        }

        public CommodityUnitOfMeasure GrossWeight()
        {
			if(!CommodityBatches.Any())
				return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
            // The unit is read from the first batch's OverallNetWeight, while the summed values
            // come from each batch's OverallGrossWeight.
            var nm= CommodityBatches.Cast<IAcquisitionBatch>().First();
            var uom = nm.OverallNetWeight.UnitOfMeasure;
            return new CommodityUnitOfMeasure(uom, CommodityBatches.Cast<IAcquisitionBatch>().Sum(n => n.OverallGrossWeight.Value));
        }

        /// <summary>
        /// The grade comes from the first aggregated line item of the first batch; the grades of
        /// other batches and line items are not read.
        /// </summary>
        public CommodityGradeRef Grade()
        {
            if(!CommodityBatches.Any())
				return CommodityGradeRef.CreateEmpty();
            // Cast expects every batch to be an OwnerBatch and throws InvalidCastException for any
            // other type when enumeration reaches it.
            var owners = CommodityBatches.Cast<OwnerBatch>().FirstOrDefault();
            if(owners == null)
				return CommodityGradeRef.CreateEmpty();
            var owner = owners.AggregatedLineItems.FirstOrDefault();
            if(owner==null)
				return CommodityGradeRef.CreateEmpty();
            return owner.Grade;
        }

        /// <summary>
        /// Validates and applies the instance of the Command to this object when this object is in a valid state.
        /// </summary>
        /// <param name="command">An instance of Command encapsulating its inputs.</param>
        public override void Apply(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            // Each case runs its handler before AddCommandToExecute, so a command whose validation
            // throws is never queued for execution.
            switch (command.CommandType)
            {
                case Commands.CommandType.CreateHubAcquisitionDocument:
                    ApplyCreateCommand(command);
                    AddCommandToExecute(command);
                    break;
                case Commands.CommandType.CreateHubAcquisitionDocumentWeighbridgeWeighingWorkflow:
                    ApplyCreateWeighbridgeWeighingWorkflowCommand(command);
                    AddCommandToExecute(command);
                    break;
                case Commands.CommandType.HubAcquisitionDocumentInspectionWeighBridgeContainerInfo:
                    ApplyAddWeighbridgeInspectionWorkflowContainerInfo(command);
                    AddCommandToExecute(command);
                    break;
                case Commands.CommandType.HubAcquisitionDocumentInspectionWeighBridgeLoadedWeigh:
                    ApplyAddWeighBridgeInspectionLoadedVehicle(command);
                    AddCommandToExecute(command);
                    break;
                case Commands.CommandType.HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeigh:
                    ApplyAddWeighBridgeInspectionUnloadedVehicle(command);
                    AddCommandToExecute(command);
                    break;
                case Commands.CommandType.HubAcquisitionWeighingDocumentConfirmWeighBridgeWeighingWorkflow:
                    ApplyConfirmWeighbridge(command);
                    AddCommandToExecute(command);
                    break;
                case Commands.CommandType.CreateHubAcquisitionDocumentFlatbedWeighingWorkflow:
                    ApplyCreateFlatbedWeighingWorkflowCommand(command);
                    AddCommandToExecute(command);
                    break;
                case Commands.CommandType.HubAcquisitionDocumentInspectionFlatbedAddLineItem:
                    ApplyFlatbedWeighingWorkflowAddLineItemCommand(command);
                    AddCommandToExecute(command);
                    break;
                case Commands.CommandType.HubAcquisitionDocumentConfirmFlatbedWeighingWorkflow:
                    ApplyConfirmFlatbed(command);
                    AddCommandToExecute(command);
                    break;
                case Commands.CommandType.ConfirmHubAcquisitionDocument:
                    ApplyConfirmHubAcquisitionDocument(command);
                    AddCommandToExecute(command);
                    break;
                default:
                    // Any command type not listed above is rejected, including commands that
                    // belong to other document types.
                    throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid command passed to hub acquisition document apply method");
            }
        }

        /// <summary>
        /// Handles the CreateHubAcquisitionDocument command
        /// </summary>
        /// <param name="command"></param>
        private void ApplyCreateCommand(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            // Creation has no status check; it sets Status to New itself and copies the document
            // header fields from the command.
            var cmd = command as CreateHubAcquisitionDocumentCommand;
            ValidateCreateCommandFields(cmd);
            //Validate that the references are not null and not empty
            if (cmd.AcquisitionDetails == null || !cmd.AcquisitionDetails.IsValid().Item1)
            {
				throw new DocumentException.DocumentApplyCommandException(cmd, this, "Null or invalid acquisition cost centre reference passed to hub acquisition document apply method");
			}
            if (cmd.AcquisitionHub == null || !cmd.AcquisitionHub.IsValid().Item1)
            {
                throw new DocumentException.DocumentApplyCommandException(cmd, this, "Null or invalid acquisition details reference passed to hub acquisition document apply method");
            }
            // Unlike the two checks above, this check does not first test for null.
            if (!cmd.Transporter.IsValid().Item1)
            {
                throw new DocumentException.DocumentApplyCommandException(cmd, this, "Null or invalid transpoter reference passed to hub acquisition document apply method");
            }
            // The Id comes from the command's target document, so later workflow commands that
            // compare parent references match this value.
            Id = cmd.ApplyToDocument.Id;
            Status = HubAcquisitionDocumentStatus.New;
            DocumentReference = cmd.DocumentReference;
            DocumentIssuerCostCentre = cmd.DocumentIssuerCostCentre;
            DocumentDate = cmd.DocumentDateIssued;
            AcquisitionHub = cmd.AcquisitionHub;
            AcquisitionDetails = cmd.AcquisitionDetails;
            Transporter = cmd.Transporter;
            DocumentIssuerRoute = cmd.DocumentIssuerRoute;
            Clerk = cmd.DocIssuerUser;
        }

        /// <summary>
        /// Handles the creation of weigh bridge weighing workflows to this document
        /// </summary>
        /// <param name="command"></param>
        private void ApplyCreateWeighbridgeWeighingWorkflowCommand(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            // Workflows can only be added while the document is New, so a confirmed document
            // cannot receive more weighings.
            if (Status != HubAcquisitionDocumentStatus.New)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid status");
            }
            var cmd = command as CreateHubAcquisitionDocumentWeighBridgeWeighingWorkflowCommand;
            ValidateCommandFields(cmd);
            // The delegated command must name this document as its parent, so a workflow cannot be
            // attached to the wrong acquisition.
            if (!cmd.DelegatedCommand.ParentDocument.Equals(GetDocumentRef()))
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid parent document reference");
            }
            //Validate that none of the inspection workflo documents are in a pending nonconfirmed state                        
            var lst = InspectionWorkflowDocuments.ToList();
            // Allows at most one open workflow at a time: each new workflow needs all earlier ones
            // confirmed. An empty list passes, so the first workflow is always allowed.
            if (lst.Any(i=>(i.Status != InspectionWorkflowDocumentStatus.Confirmed)))
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Unconfirmed inspection document exists cannot create a new weighing document");
            }

            // The workflow is added to the collection only after its own Apply returns; if that
            // Apply throws, the document is left unchanged.
            var it = new WeighbridgeInspectionWeighingWorkflowDocument();
            //create an instance of weighbridge weighing workflow document
            //pass it the remaining inputs
            it.Apply(cmd.DelegatedCommand);
            //save to collection
            InspectionWorkflowDocuments.Add(it);
        }

        /// <summary>
        /// Handles the adding of weighbridge inspection workflow container info to a weigh bridge commodity acquisition
        /// </summary>
        /// <param name="command"></param>
        private void ApplyAddWeighbridgeInspectionWorkflowContainerInfo(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            if (Status != HubAcquisitionDocumentStatus.New)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid status");
            }
            var cmd = command as HubAcquisitionDocumentInspectionWeighBridgeContainerInfoCommand;
            ValidateCommandFields(command);
            //find reference to workflow
            var wf = InspectionWorkflowDocuments.First(n => n.Id == cmd.DelegatedCommand.ApplyToDocument.Id);
            var weighBridgeWorkflow = wf as WeighbridgeInspectionWeighingWorkflowDocument;
            var lines =
                weighBridgeWorkflow.WeighingWorkflowLineItems.FirstOrDefault();
            // The weight check runs only when the workflow already has a line item and both
            // vehicle weights are above zero; otherwise the container info goes through unchecked.
            if (lines != null) {
                // Uses the container info from the incoming command, not from the stored line
                // item, so the new values are the ones tested.
                decimal cnTareWeight=cmd.DelegatedCommand.ShippingContainerInfo.ContainerTareValueKilos * cmd.DelegatedCommand.ShippingContainerInfo.NoContainers;
                decimal loaded = weighBridgeWorkflow.LoadedVehicleWeight.Value;
                decimal unloaded = weighBridgeWorkflow.UnloadedVehicleWeight.Value;
                if (loaded > 0 && unloaded > 0) {
                    decimal gross = loaded - unloaded;
                    // Example: loaded 15000 and unloaded 5000 give 10000; 5 containers of 2200 kg
                    // (11000) exceed that, so the command is rejected.
                    if (gross < cnTareWeight) {
                        throw new DocumentException.DocumentApplyCommandException(command, this, "Total container weight cannot be greater than commodity gross weight");
                    }
                }
            }

            //apply the remaining inputs to the workflow
            wf.Apply(cmd.DelegatedCommand);
        }

        private void ApplyAddWeighBridgeInspectionLoadedVehicle(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            if (Status != HubAcquisitionDocumentStatus.New)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid status");
            }
            var cmd = command as HubAcquisitionDocumentInspectionWeighBridgeLoadedWeighCommand;
            ValidateCommandFields(command);
            //find reference to workflow
            var wf = InspectionWorkflowDocuments.First(n => n.Id == cmd.DelegatedCommand.ApplyToDocument.Id);
            //apply the remaining inputs to the workflow
            wf.Apply(cmd.DelegatedCommand);
        }

        private void ApplyAddWeighBridgeInspectionUnloadedVehicle(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            if (Status != HubAcquisitionDocumentStatus.New)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid status");
            }
            var cmd = command as HubAcquisitionDocumentInspectionWeighBridgeUnloadedWeighCommand;
            ValidateCommandFields(command);
            //find reference to workflow
            var wf = InspectionWorkflowDocuments.First(n => n.Id == cmd.DelegatedCommand.ApplyToDocument.Id);
            var weighBridgeWorkflow = wf as WeighbridgeInspectionWeighingWorkflowDocument;
            var lines =
                weighBridgeWorkflow.WeighingWorkflowLineItems.FirstOrDefault();
            //check that the bag TareWeight + the loadedweight - unloaded weight is less than gross
            if (lines != null) {
                decimal cnTareWeight=lines.ShippingContainerInfo.ContainerTareValueKilos * lines.ShippingContainerInfo.NoContainers;
                decimal loadedNetWeight = weighBridgeWorkflow.LoadedVehicleWeight.Value - cmd.DelegatedCommand.UnloadedVehicleWeight.Value;
                // Example: loaded 20000 minus unloaded 8000 is 12000; 2 containers of 2200 kg
                // leave 7600 and pass, while 6 containers (13200) leave -1200 and throw.
                decimal gross = loadedNetWeight - cnTareWeight;
                if (gross < 0) {
                    throw new DocumentException.DocumentApplyCommandException(command, this, "Total container weight cannot be greater than commodity gross weight");
                }
            }
            //apply the remaining inputs to the workflow
            wf.Apply(cmd.DelegatedCommand);
        }

        /// <summary>
        /// Applies a command to confirm the Command
        /// </summary>
        /// <param name="command"></param>
        private void ApplyConfirmWeighbridge(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            if (Status != HubAcquisitionDocumentStatus.New)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid status");
            }
            var cmd = command as HubAcquisitionWeighingDocumentConfirmWeighingWorkflowCommand;
            ValidateCommandFields(command);
            //find reference to workflow
            var wf = InspectionWorkflowDocuments.First(n => n.Id == cmd.DelegatedCommand.ApplyToDocument.Id);
            //apply the remaining inputs to the workflow
            //this one should be confirmed
            wf.Apply(cmd.DelegatedCommand);
        }

        private void ApplyCreateFlatbedWeighingWorkflowCommand(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            if (Status != HubAcquisitionDocumentStatus.New)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid status");
            }
            var cmd = command as CreateHubAcquisitionDocumentFlatbedWeighingWorkflowCommand;
            ValidateCommandFields(cmd);
            // Same parent-reference and one-open-workflow rules as the weighbridge creation above,
            // so the two workflow kinds share one queue of weighings.
            if (!cmd.DelegatedCommand.ParentDocument.Equals(GetDocumentRef()))
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid parent document reference");
            }
            //Validate that none of the inspection workflo documents are in a pending nonconfirmed state
            var lst = InspectionWorkflowDocuments.ToList();
            if (lst.Any(i => (i.Status != InspectionWorkflowDocumentStatus.Confirmed)))
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Unconfirmed inspection document exists cannot create a new weighing document");
            }

            // As with weighbridge creation, the workflow is added only after its own Apply has run
            // without throwing.
            var it = new FlatbedInspectionWeighingWorkflowDocument();
            //create an instance of flatbed weighing workflow document
            //pass it the remaining inputs
            it.Apply(cmd.DelegatedCommand);
            //save to collection
            InspectionWorkflowDocuments.Add(it);
        }

        private void ApplyFlatbedWeighingWorkflowAddLineItemCommand(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            if (Status != HubAcquisitionDocumentStatus.New)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid status");
            }
            var cmd = command as HubAcquisitionDocumentFlatbedWeighingWorkflowAddLineItemCommand;
            ValidateCommandFields(command);
            //find reference to workflow
            var wf = InspectionWorkflowDocuments.First(n => n.Id == cmd.DelegatedCommand.ApplyToDocument.Id);
            //apply the remaining inputs to the workflow
            wf.Apply(cmd.DelegatedCommand);
        }

        private void ApplyConfirmFlatbed(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            if (Status != HubAcquisitionDocumentStatus.New)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid status");
            }
            var cmd = command as HubAcquisitionWeighingDocumentConfirmFlatbedWeighingWorkflowCommand;
            ValidateCommandFields(command);
            //find reference to workflow
            var wf = InspectionWorkflowDocuments.First(n => n.Id == cmd.DelegatedCommand.ApplyToDocument.Id);
            //apply the remaining inputs to the workflow
            //this one should be confirmed
            wf.Apply(cmd.DelegatedCommand);
        }

        /// <summary>
        /// Applies a command to confirm the HubAcquisitionDocument
        /// </summary>
        /// <param name="command"></param>
        private void ApplyConfirmHubAcquisitionDocument(DomainCommands.Commands.SourcingDocumentCommands.Command command)
        {
            if (Status != HubAcquisitionDocumentStatus.New)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid status");
            }
            // An empty workflow list passes this check, so a document with no weighings can still
            // be confirmed.
            var res = InspectionWorkflowDocuments.ToList();
            if(res.Any(o=>o.Status != InspectionWorkflowDocumentStatus.Confirmed))
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Cannot confirm a hub a HubAcquisitionDocument with open weighing workflows");
            }
            var cmd = command as ConfirmHubAcquisitionDocumentCommand;
            ValidateCommandFields(command);
            //mark the acquisition document as falling ready for the TransporterGRN to be created
            Status= HubAcquisitionDocumentStatus.Confirmed;
        }
        /// <summary>
        /// Generates a transporter GRN for the transporter that transports the acquired commodity from the aquisition hub to the backend
        /// </summary>
        /// <returns></returns>
        public TransporterGRN GetTransporterGRN()
        {
            // Any status other than New allows generation; the GRN is built from this document's
            // current state.
            if (Status == HubAcquisitionDocumentStatus.New)
            {
                throw new Exception("Document must be confirmed in order to generate Transporter GRN");    
            }
			return TransporterGRN.Generate(this);
		}

        /// <summary>
        /// Generates a weigh bridge ticket from a hub acquisition
        /// </summary>
        /// <returns></returns>
        public WeighTicket GenerateWeighTicket()
        {
            // No status check is made here, so a weigh ticket can be generated while the document
            // is still New.
            return WeighTicket.GenerateFromHubAcquisitionDocument(this);
        }

        public decimal LoadedWeight()
        {
            // Unlike the members above that read only the first workflow, this sums across all
            // weighbridge workflows and skips flatbed ones. Example: loaded weights of 15000 and
            // 14000 give 29000.
            var weighbridgeWorkflowDocs = InspectionWorkflowDocuments.Select(k => k as WeighbridgeInspectionWeighingWorkflowDocument).Where(k => k != null).ToList();
            if (weighbridgeWorkflowDocs.Any())
            {
                return weighbridgeWorkflowDocs.Sum(k => k.LoadedVehicleWeight.Value);
            }
            return 0;
        }

        public decimal UnLoadedWeight()
        {
            // Same rule as LoadedWeight: unloaded weights are summed across all weighbridge
            // workflows; with none, the result is 0.
            var weighbridgeWorkflowDocs = InspectionWorkflowDocuments.Select(k => k as WeighbridgeInspectionWeighingWorkflowDocument).Where(k => k != null).ToList();
            if (weighbridgeWorkflowDocs.Any())
            {
                return weighbridgeWorkflowDocs.Sum(k => k.UnloadedVehicleWeight.Value);
            }
            return 0;
        }

        /// <summary>
        /// Decided by the first workflow only: None when there are no workflows or the first is
        /// neither kind. NoOfContainers and WeighBridgeContainerTareWeight follow the same
        /// first-workflow rule.
        /// </summary>
        public WeighType WeighMethod()
        {
            var res = WeighType.None;
            if(!InspectionWorkflowDocuments.Any())
                return res;
            var weighbridgeWorkflowDocs = InspectionWorkflowDocuments.First() as WeighbridgeInspectionWeighingWorkflowDocument;
            if (weighbridgeWorkflowDocs != null) {
                res = WeighType.WeighBridge;
            }
            var flatbedworkflow =  InspectionWorkflowDocuments.First() as FlatbedInspectionWeighingWorkflowDocument;
            if (flatbedworkflow != null) {
                res = WeighType.Flatbed;
            }

            return res;
        }
    }
}

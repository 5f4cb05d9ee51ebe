/*
 * Holds the aggregate for a field acquisition document, whose state changes only through Apply.
 * Apply dispatches on the command type, runs the matching handler, and records the command with
 * AddCommandToExecute only after the handler succeeds. The create command fills the header first.
 * Weighing-workflow commands then add child weighing documents, add line items to them and confirm
 * them. Each confirmation turns the inspected batch into a document line item and a stored batch.
 * Confirming the document needs at least one such line item. Net weight, gross weight and grade
 * are derived on demand from the weighing documents rather than stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.DocumentException;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.DomainCommands.Commands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using Command = Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.Command;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments
{
    public class FieldAcquisitionDocument : SourcingDocument
    {
        /// <summary>
        /// The Id starts as Guid.Empty until the create command sets it, and the lists start empty
        /// so that the weight and grade queries work on a new document.
        /// </summary>
        public FieldAcquisitionDocument()
            : base(Guid.Empty)
        {
            InspectionWorkflowDocuments = new List<InspectionWorkflowDocument>();
            LineItems = new List<FieldAcquisitionDocumentLineItem>();
            CommodityBatches = new List<CommodityBatch>();
        }

        public AcquisitionDocumentStatus Status { get; set; }

        public AcquisitionDetails AcquisitionDetails { get; set; }

        public RouteRef RouteRef { get; set; }

        public CentreRef CentreRef { get; set; }

        public CostCentreRef AcquisitionCostCentre { get; set; }

        public override DocumentType DocumentType
        {
            get { return DocumentType.FieldAcquisitionDocument; }
        }

        public double? Longitude { get; set; }

        public double? Lattitude { get; set; }


        public List<InspectionWorkflowDocument> InspectionWorkflowDocuments { get; set; }

        public List<FieldAcquisitionDocumentLineItem> LineItems { get; set; }

        public List<CommodityBatch> CommodityBatches { get; set; }

        /// <summary>
        /// Sums the net weight of every inspected batch and takes the unit from the first batch
        /// only. For example, batches of 120 and 80 where the first is in kg give 200 kg, and the
        /// units of the other batches are not compared.
        /// </summary>
        public CommodityUnitOfMeasure NetWeight()
        {
            if (!GetInspectedBatches().Any())
            {
                return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
            }
            var unitOfMeasurementType =  GetInspectedBatches().First().OverallNetWeight.UnitOfMeasure;
            return new CommodityUnitOfMeasure(unitOfMeasurementType,
                               GetInspectedBatches().Cast<IAcquisitionBatch>().Sum(n => n.OverallNetWeight.Value));
        }

        /// <summary>
        /// Every workflow document is cast to FieldInspectionWeighingWorkflowDocument, so a
        /// document of any other type makes the Select throw InvalidCastException. The unit comes
        /// from the first document.
        /// </summary>
        public CommodityUnitOfMeasure GrossWeight()
        {
            if (!InspectionWorkflowDocuments.Any())
            {
                return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
            }
            var weighings = InspectionWorkflowDocuments.Select(o => (FieldInspectionWeighingWorkflowDocument) o).ToList();
            var unitOfMeasureType = weighings.First().GrossWeight.UnitOfMeasure;
            return new CommodityUnitOfMeasure(unitOfMeasureType,weighings.Sum(o=>o.GrossWeight.Value));
        }

        /// <summary>
        /// The grade is read from the first line item of the first inspected batch. An empty grade
        /// reference is returned when there is no batch or the first batch has no line items.
        /// </summary>
        public CommodityGradeRef Grade()
        {
            if (!GetInspectedBatches().Any())
            {
                return CommodityGradeRef.CreateEmpty();
            }
            var itemCheck = GetInspectedBatches().First().LineItems.FirstOrDefault();
            if(itemCheck == null){return CommodityGradeRef.CreateEmpty();}
            return itemCheck.Grade;
        }

        /// <summary>
        /// Builds a new array on every call. Cast throws if an inspected batch is not a
        /// FieldAcquisitionBatch.
        /// </summary>
        private FieldAcquisitionBatch[] GetInspectedBatches()
        {
            return InspectionWorkflowDocuments.Select(n => n.InspectedBatch).Cast<FieldAcquisitionBatch>().ToArray();
        }


        /// <summary>
        /// Because AddCommandToExecute runs after the handler, a handler that throws leaves the
        /// command unrecorded.
        /// </summary>
        public override void Apply(Command command)
        {
            switch (command.CommandType)
            {
                case CommandType.CreateFieldAcquisitionDocument:
                    ApplyCreateCommand(command);
                    AddCommandToExecute(command);
                    return;
                case CommandType.CreateFieldAcquisitionDocumentWeighingWorkflow :
                    ApplyCreateWeighingDocument(command);
                    AddCommandToExecute(command);
                    return;
                case CommandType.FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItem:
                    ApplyWeighingDocumentAddLineItem(command);
                    AddCommandToExecute(command);
                    return;
                case CommandType.FieldAcquisitionConfirmInspectionWeighingWorkflowDocument:
                    ApplyConfirmInspectionWeighing(command);
                    AddCommandToExecute(command);
                    return;
                case CommandType.ConfirmFieldAcquisitionDocument:
                    ApplyConfirmDocument(command);
                    AddCommandToExecute(command);
                    return;
                default:
                    throw new DocumentException.DocumentApplyCommandException(command, this,
                                                                              "Invalid command passed to acquisition document apply method");
                    

            }
        }


        private void ApplyCreateCommand(Command command)
        {
            // The command is narrowed with as, so it must already be of the type that its
            // CommandType names.
            var cmd = command as CreateFieldAcquisitionDocumentCommand;
            ValidateCreateCommandFields(cmd);
            if (cmd.DocumentIssuerRoute == RouteRef.CreateEmpty())
                throw new DocumentException.DocumentApplyCommandException(cmd, this,
                                                                          "Document issuer route cannot be null");
            if (cmd.AcquisitionCostCentre == null)
                throw new DocumentException.DocumentApplyCommandException(cmd, this,
                                                                          "Null acquisition cost centre reference passed to acquisition document apply method");

            if(cmd.AcquisitionCostCentre.Id == Guid.Empty)
                throw new DocumentException.DocumentApplyCommandException(cmd, this,
                                                                          "Invalid acquisition cost centre id passed to acquisition document apply method");

            
            // IsValid returns a pair: Item1 is the pass flag and Item2 is the message used in the
            // exception text.
            if (!cmd.AcquisitionDetails.IsValid().Item1)
                throw new DocumentException.DocumentApplyCommandException(cmd, this,
                                                                          "Invalid Acquisition Details " +
                                                                          cmd.AcquisitionDetails.IsValid().Item2);

            if (!cmd.ApplyToDocument.IsValid().Item1)
                throw new DocumentException.DocumentApplyCommandException(cmd, this,
                                                                          "Invalid Document Details " +
                                                                          cmd.ApplyToDocument.IsValid().Item2);

            if (cmd.RouteRef == null)
                throw new DocumentException.DocumentApplyCommandException(cmd, this,
                                                                          "Null route reference passed");

            if (cmd.CentreRef == null)
                throw new DocumentException.DocumentApplyCommandException(cmd, this,
                                                                          "Null centre reference passed");

            // Fields are assigned only after every check has passed, so a rejected create command
            // leaves the document unchanged.
            Id = cmd.ApplyToDocument.Id;
            Status = AcquisitionDocumentStatus.New;
            DocumentReference = cmd.DocumentReference;
            DocumentIssuerCostCentre = cmd.DocumentIssuerCostCentre;
            DocumentIssuerRoute = cmd.DocumentIssuerRoute;
            DocumentDate = cmd.DocumentDateIssued;
            AcquisitionDetails = cmd.AcquisitionDetails;
            RouteRef = cmd.RouteRef;
            CentreRef = cmd.CentreRef;
            AcquisitionCostCentre = cmd.AcquisitionCostCentre;

            // The coordinates are copied when either one is present. A command with only a
            // longitude therefore stores a null latitude.
            if (cmd.Longitude == null && cmd.Latitude == null){return;}
            Longitude = cmd.Longitude;
            Lattitude = cmd.Latitude;
        }

        private void ApplyCreateWeighingDocument(Command command)
        {
            var cmd = command as CreateFieldAcquisitionDocumentWeighingWorkflowCommand;
            ValidateCommandFields(command);

            // The delegated weighing command must name this document as its parent, compared by
            // the reference built from this document.
            var parentDocumentReferenceOfCommand = GetDocumentRef();
            if (!cmd.DelegatedCommand.ParentDocument.Equals(parentDocumentReferenceOfCommand))
                throw new DocumentException.DocumentApplyCommandException(command, this,
                                                                          "Invalid parent document reference");

            // The new weighing document applies the delegated command itself before it is
            // attached.
            var weighingDocument = new FieldInspectionWeighingWorkflowDocument();
            weighingDocument.Apply(cmd.DelegatedCommand);


            InspectionWorkflowDocuments.Add(weighingDocument);

        }

        private void ApplyWeighingDocumentAddLineItem(Command command)
        {
            var cmd = command as FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand;
            ValidateCommandFields(command);
            // The delegated command's acquisition details must equal those set at creation.
            if (!AcquisitionDetails.Equals(cmd.DelegatedCommand.AcquisitionDetails))
            {
                throw new DocumentException.DocumentApplyCommandException(command, this,
                                                                          "Invalid ownership - acquisition note ownership must equal weighing document");
            }
            // First throws InvalidOperationException when no weighing document has the Id that the
            // delegated command targets.
            var weighingDocument = InspectionWorkflowDocuments.First(n => n.Id == cmd.DelegatedCommand.ApplyToDocument.Id);
            weighingDocument.Apply(cmd.DelegatedCommand);
        }

        private void ApplyConfirmInspectionWeighing(Command command)
        {
            var cmd = command as FieldAcquisitionDocumentConfirmWeighingWorkflowCommand;
            ValidateCommandFields(command);

            // The confirmation is applied to the weighing document first, so its inspected batch
            // is in its confirmed state when it is read below.
            var weighingDocument = InspectionWorkflowDocuments.First(n => n.Id == cmd.DelegatedCommand.ApplyToDocument.Id);
            weighingDocument.Apply(cmd.DelegatedCommand);
            var c = weighingDocument as FieldInspectionWeighingWorkflowDocument;
            CommodityBatch c1 = c.InspectedBatch;

            // Each confirmation adds one line item with a fresh Id that points at the batch by
            // reference. Confirming the same weighing twice therefore adds two line items.
            var lineItem = new FieldAcquisitionDocumentLineItem
                               {Id = Guid.NewGuid(), BatchReference = c1.GetBatchRef()};

            if (LineItems == null){LineItems = new List<FieldAcquisitionDocumentLineItem>();}

            LineItems.Add(lineItem);
            // The batch object itself is kept alongside the line item's reference to it.
            CommodityBatches.Add(c1);


        }

        private void ApplyConfirmDocument(Command command)
        {
            var cmd = command as ConfirmFieldAcquisitionDocumentCommand;
            ValidateCommandFields(command);
            // At least one weighing must have been confirmed before the document can be confirmed.
            if (!LineItems.Any())
            {
                throw new DocumentException.DocumentApplyCommandException(command, this,
                                                                          "Acquisition document should have at least one line item");
            }
            Status = AcquisitionDocumentStatus.Confirmed;
        }
    }
}

/*
 * Tracks the grading of one received commodity batch and turns the graded result into inventory
 * postings. Create links the grading to a vehicle manifest or hub acquisition document and stores
 * the batch being inspected. Inspection properties are added next, then a batch weighing document
 * is created. The weighing commands that follow are passed on to that document. Grade records the
 * inspected grade and whether the stock is accepted, and only after that will GetInventoryPostings
 * split the weight among owners. Each command goes through Apply, which queues it only after its
 * handler succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading;
using Solnoto.Core.Helpers;
using Solnoto.Core.Repository.Master.SettingsRepositories;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading
{
    public class ReceptionGradingDocument : SourcingDocument
    {
        /// <summary>
        /// Creating the list here lets the first added property and the Any check in
        /// weighing-create work without a null check.
        /// </summary>
        public ReceptionGradingDocument() : base(Guid.Empty)
        {
            InspectionProperties = new List<ReceptionGradingInspectionProperties>();
        }

        public ReceptionGradingStatus Status { get; set; }
        public GradeStorageStatus GradeStorageStatus { get; set; }
        public UserRef Clerk { get; set; }

        /// <summary>
        /// The document that initiated this inspection grading
        /// </summary>
        public DocumentRef OriginatingReceptionDocument { get; set; } 

        /// <summary>
        /// Derived from InspectionBatch during create, so the two describe the same batch.
        /// </summary>
        public CommodityBatchRef InspectionBatchRef { get; set; } 
        public CommodityBatch InspectionBatch { get; set; } 
        public CommodityGradeRef InspectedGrade { get; set; } 
        public List<ReceptionGradingInspectionProperties> InspectionProperties { get; set; }
        /// <summary>
        /// Null until weighing-create runs; the add-weight and confirm handlers pass their commands
        /// on to this document.
        /// </summary>
        public InspectionWorkflowDocument BatchWeighingDocument { get; set; }

        /// <summary>
        /// Returns one posting per supplier for a container batch, one posting for an owner batch,
        /// and an empty list for any other batch.
        /// </summary>
        public List<InventoryPosting> GetInventoryPostings (CostCentreRef producer, ISettingsRepository settingsRepository, decimal manifestWeight = decimal.Zero)
        {
            // Postings exist only once the document is graded.
            if(Status != ReceptionGradingStatus.Graded) throw new Exception("Invalid state.....");

            decimal netWeight = default (decimal);

            // A manifest weight of zero means the weighed net weight is used instead.
            if (manifestWeight == decimal.Zero)
            {
                var batchWeighingComplete = BatchWeighingDocument as BatchInspectionWeighingWorkflowDocument;

                // If no weighing document of this type exists, netWeight stays zero and the
                // postings carry zero weight.
                if (batchWeighingComplete != null)
                {
                    netWeight = batchWeighingComplete.OverallNetWeight.Value;
                }
            }

            var container = InspectionBatch as ContainerBatch;
            var ownerBatch = InspectionBatch as OwnerBatch;

            if(container != null)
            {
                // The weight posted, weighed or from the manifest, is shared between the supplier
                // postings in proportion to each supplier's own weight, so they add up to it once.
                var supplierTotal = container.NetWeighBySupplier.Sum(n => n.Item2.Value);
                // Example: suppliers weighing 300 and 700 give a total of 1000; with a net weight
                // of 950 they receive 285 and 665, and with a manifest weight of 1200 they receive
                // 360 and 840. A total of zero makes the decimal division throw
                // DivideByZeroException.
                if (manifestWeight == decimal.Zero)
                {
                    return container.NetWeighBySupplier.Select(n => new InventoryPosting
                    {
                        OwnedBy = n.Item1.ToCommodityOwner(producer, settingsRepository),
                        CommodityGrade = InspectedGrade,
                        Weight = new CommodityUnitOfMeasure(n.Item2.UnitOfMeasure, netWeight * n.Item2.Value / supplierTotal),
                        StartValidityDate = container.HarvestDate
                    }).ToList();
                }

                else
                {  
                     return container.NetWeighBySupplier.Select(n => new InventoryPosting
                    {
                        OwnedBy = n.Item1.ToCommodityOwner(producer, settingsRepository),
                        CommodityGrade = InspectedGrade,
                        Weight = new CommodityUnitOfMeasure(n.Item2.UnitOfMeasure, manifestWeight * n.Item2.Value / supplierTotal),
                        StartValidityDate = container.HarvestDate
                    }).ToList();
                }
                
            }

            else if(ownerBatch != null)
            {
                // First throws when the batch has no line items; the harvest date is taken from
                // the first item only.
                var lineItem = ownerBatch.LineItems.First();

                // The posting is built in kilos with the manifest weight, and the weight is
                // replaced below when no manifest weight was given.
                var i = new InventoryPosting
                {
                    CommodityGrade = InspectedGrade, 
                    Weight = new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, manifestWeight), 
                    OwnedBy = ownerBatch.AcquisitionDetails.ToCommodityOwner(producer, settingsRepository), 
                    StartValidityDate = lineItem.HarvestDate
                };

                if (manifestWeight == decimal.Zero)
                {
                    i.Weight = new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, netWeight);
                }

                return new List<InventoryPosting>
                {
                    i
                };
            }
           

            return new List<InventoryPosting>();
        }

        /// <summary>
        /// One owner's share of the graded stock: grade, weight, owner and the date from which the
        /// stock counts.
        /// </summary>
        public class InventoryPosting
        {
            public CommodityGradeRef CommodityGrade { get; set; } 
            public CommodityUnitOfMeasure Weight { get; set; }
            public CommodityInventoryOwnership OwnedBy { get; set; }
            public DateTime StartValidityDate { get; set; }
        }

        /// <summary>
        /// Each case applies its command before queuing it, so a handler that throws leaves the
        /// command unqueued; any other command type throws.
        /// </summary>
        public override void Apply(Command command)
        {
            switch (command.CommandType)
            {
                case CommandType.ReceptionGrading_Create:
                    ApplyCreate(command);
                    AddCommandToExecute(command);
                    break;

                case CommandType.ReceptionGrading_Add_InspectionProperty:
                    ApplyAddInspectionProperty(command);
                    AddCommandToExecute(command);
                    break;

                // The three weighing cases pass their embedded command on to the weighing document
                // rather than changing this document's own fields.
                case CommandType.ReceptionGrading_BatchInspectionWeighing_Create:
                    ApplyBatchInspectionWeighingCreate(command);
                    AddCommandToExecute(command);
                    break;

                case CommandType.ReceptionGrading_BatchInspectionWeighing_AddContainerWeight:
                    ApplyBatchInspectionWeighingAddContainerWeight(command);
                    AddCommandToExecute(command);
                    break;

                case CommandType.ReceptionGrading_BatchInspectionWeighing_Confirm:
                    ApplyBatchInspectionWeighingConfirm(command);
                    AddCommandToExecute(command);
                    break;

                case CommandType.ReceptionGrading_Grade:
                    ApplyGrade(command);
                    AddCommandToExecute(command);
                    break;

                default:
                    throw new DocumentException.DocumentApplyCommandException(command, this,
                        "Invalid command passed to reception grading document apply method");
            }
        }

        private void ApplyCreate(Command command)
        {
            var create = command as ReceptionGrading_Create_Command;
            ValidateCreateCommandFields(create);

            // Only a vehicle manifest or a hub acquisition document may start a grading.
            if (
                create.OriginatingReceptionDocument.DocumentType != DocumentType.VehicleManifest &&
                create.OriginatingReceptionDocument.DocumentType != DocumentType.HubAcquisitionDocument
                ) throw new DocumentException.DocumentApplyCommandException(command, this,"Originating document must be a Vehicle manifest or a Hub Acquisition document");

            Id = create.ApplyToDocument.Id;
            Status = ReceptionGradingStatus.New;
            DocumentDate = create.DocumentDateIssued;
            DocumentReference = create.DocumentReference;
            DocumentIssuerCostCentre = create.DocumentIssuerCostCentre;
            OriginatingReceptionDocument = create.OriginatingReceptionDocument;
            Clerk = create.DocIssuerUser;
            InspectedGrade = CommodityGradeRef.CreateEmpty();
            InspectionBatch = create.InspectionBatch;
            // The reference is derived from the stored batch, so a null batch in the command would
            // throw here.
            InspectionBatchRef = create.InspectionBatch.GetBatchRef();
        }

        private void ApplyAddInspectionProperty (Command command)
        {
            // Once weighing-create has set this status, no more properties can be added.
            if(Status == ReceptionGradingStatus.InspectionPropertyAdded)
                throw new DocumentException.DocumentApplyCommandException(command, this,"Cannot add an inspection property when batch weighing has began.");

            var applyment = command as ReceptionGrading_Add_InspectionProperty_Command;
            ValidateCommandFields(command);

            // Each property gets a new Guid, so adding the same property twice produces two
            // separate entries.
            InspectionProperties.Add(new ReceptionGradingInspectionProperties
                {
                    Id = Guid.NewGuid(),
                    InspectedValue = applyment.InspectedValue,
                    InspectionProperty = applyment.InspectionProperty
                });
        }

        private void ApplyBatchInspectionWeighingCreate(Command command)
        {
            // Weighing cannot start until at least one inspection property exists.
            if (!InspectionProperties.Any())
                throw new DocumentException.DocumentApplyCommandException(command, this,
                    "Cannot start batch inspection weighing when inspection properties have not been added.");
            var applyment = command as ReceptionGrading_BatchInspectionWeighing_Create_Command;
            ValidateCommandFields(command);

            // A new weighing document is built from the delegated command and replaces any earlier
            // one.
            var doc = new BatchInspectionWeighingWorkflowDocument();
            doc.Apply(applyment.DelegatedCommand);

            BatchWeighingDocument = doc;

            Status = ReceptionGradingStatus.InspectionPropertyAdded;
        }

        private void ApplyBatchInspectionWeighingAddContainerWeight(Command command)
        {
            var applyment = command as ReceptionGrading_BatchInspectionWeighing_AddContainerWeight_Command;
            ValidateCommandFields(command);

            // If weighing-create has not run, BatchWeighingDocument is null and this call throws
            // NullReferenceException.
            BatchWeighingDocument.Apply(applyment.DelegatedCommand);
        }

        private void ApplyBatchInspectionWeighingConfirm(Command command)
        {
            var confirmation = command as ReceptionGrading_BatchInspectionWeighing_Confirm_Command;
            ValidateCommandFields(command);

            // Confirming the weighing leaves this document's status unchanged; only Grade sets
            // Graded.
            BatchWeighingDocument.Apply(confirmation.DelegatedCommand);
        }

        private void ApplyGrade(Command command)
        {
            var completeInspection = command as ReceptionGrading_Grade_Command;
            ValidateCommandFields(command);

            // A missing grade and one whose IsValid pass flag is false are both rejected before
            // any field changes.
            if(completeInspection.Grade == null || !completeInspection.Grade.IsValid().Item1)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid inspected grade passed to inspection document");

            // Graded is the status GetInventoryPostings requires.
            Status = ReceptionGradingStatus.Graded;
            InspectedGrade = completeInspection.Grade;
            // The command's boolean decides storage status: true means Accepted and false means
            // Rejected.
            GradeStorageStatus = completeInspection.GradingStatus ? GradeStorageStatus.Accepted: GradeStorageStatus.Rejected; 
        }

        /// <summary>
        /// The note is built from the document's current properties, so it reflects whatever has
        /// been added so far.
        /// </summary>
        public InspectionPropertiesNote GenerateInspectionPropertiesNote()
        {
            var note = InspectionPropertiesNote.GenerateFromReceptionGradingDocument(this);
            return note;
        }

        public GoodsReceivedNote GenerateGoodsReceivedNote()
        {
            var note = GoodsReceivedNote.GenerateGoodsReceivedNote(this);
            return note;
        }
        public override DocumentType DocumentType { get { return DocumentType.ReceptionGradingDocument; } }
    }
}

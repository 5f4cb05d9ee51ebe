/*
 * Models a vehicle loading document that gathers commodity batches onto a vehicle and moves
 * through a command-driven lifecycle. Apply routes each command to a handler: a create command
 * fills the header and sets status New, add-line-item commands append a line item and its batch
 * while still New, and a confirm command moves the status to Confirmed. The weight, container,
 * owner and grade readers all derive their values from CommodityBatches on each read. Once the
 * status is no longer New, the batched-batch property wraps the batches in a BatchedBatch whose
 * ids are generated on the first read and reused on later reads through three private fields.
 */
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands;
using Solnoto.Core.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading
{
    public class VehicleLoadingDocument : SourcingDocument
    {
        /// <summary>
        /// The base is given Guid.Empty; the real id is set from the create command in
        /// ApplyCreateCommand. The lists start empty so the readers below work before any line item
        /// is added.
        /// </summary>
        public VehicleLoadingDocument() : base(Guid.Empty)
        {
            this.LineItems = new List<VehicleLoadingDocumentLineItem>();
            this.CommodityBatches = new List<CommodityBatch>();
            BatchedBatchLineItemIds = new List<Tuple<Guid, CommodityBatchRef>>();
        }

        public TransporterRef Transporter { get; set; }
        public CentreRef Centre { get; set; }
        public RouteRef Route { get; set; }
        public double? Longitude { get; set; }
        public double? Lattitude { get; set; }
        public CostCentreRef CommoditySourceCostCentre { get; set; }
        public VehicleLoadingDocumentStatus Status { get; set; }
        public List<VehicleLoadingDocumentLineItem> LineItems { get; set; }

        public List<CommodityBatch> CommodityBatches { get; set; }

        /// <summary>
        /// Private state for BatchedFieldAcquisitionBatches: whether ids were generated, the
        /// generated batch id, and each line item id paired with the batch ref it was made for, so
        /// later reads hand back the same ids.
        /// </summary>
        bool BatchedBatchIdsSet { get; set; }
        Guid BatchedBatchId { get; set; }
        List<Tuple<Guid,CommodityBatchRef>> BatchedBatchLineItemIds { get; set; }

        public BatchedBatch BatchedFieldAcquisitionBatches 
        {
            get
            {
                // No batched view exists while the document is still New, that is, before
                // confirmation.
                if (Status == VehicleLoadingDocumentStatus.New)
                {
                    return null;
                }

                // First read: fresh ids for the batch and each of its line items, recorded in the
                // private fields before returning.
                if (!BatchedBatchIdsSet)
                {
                    var batch = new BatchedBatch 
                    { 
                        Id = Guid.NewGuid(), 
                        ParentDocument = this.GetDocumentRef(),
                        LineItems = this.CommodityBatches.Select(n => new BatchedBatchLineItem() { Id = Guid.NewGuid(), Batch = n.GetBatchRef() }).ToList(),
                        CommodityBatches = this.CommodityBatches,
                    };
                    BatchedBatchId = batch.Id;
                    batch.LineItems.ForEach(p => BatchedBatchLineItemIds.Add(Tuple.Create(p.Id, p.Batch)));
                    BatchedBatchIdsSet = true;
                    return batch;
                }
                else
                {
                    // Later reads rebuild the line items from the current batches, then restore
                    // each recorded line item id by matching batch refs with Equals, so the same
                    // batch gets the same id on every read.
                    BatchedBatch batch = new BatchedBatch
                    {
                        Id = BatchedBatchId,
                        ParentDocument = this.GetDocumentRef(),
                        LineItems = this.CommodityBatches.Select(n => new BatchedBatchLineItem() { Id = Guid.Empty , Batch = n.GetBatchRef() }).ToList(),
                        CommodityBatches = this.CommodityBatches,
                    };

                    batch.LineItems.ForEach(o => 
                    {   o.Id = BatchedBatchLineItemIds.First(i => i.Item2.Equals(o.Batch)).Item1; 
                    });
                    return batch;
                }                
            }
        }

        /// <summary>
        /// Sums each batch's net weight value and labels the total with the first batch's unit,
        /// with no unit conversion: batches of 100 and 250 give 350 in the first batch's unit. No
        /// batches gives the empty measure, and every batch must implement IAcquisitionBatch or the
        /// Cast throws.
        /// </summary>
        public CommodityUnitOfMeasure OverallNetWeight
        {
            get
            {
                if (!this.CommodityBatches.Any())
                {
                    return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
                }

                var grossWeight = this.CommodityBatches.Cast<IAcquisitionBatch>().Sum(n => n.OverallNetWeight.Value);
                var uom = this.CommodityBatches.Cast<IAcquisitionBatch>().First().OverallNetWeight.UnitOfMeasure;
                return new CommodityUnitOfMeasure(uom, grossWeight); 
            }
        }

        /// <summary>
        /// Same rule as OverallNetWeight, applied to gross weights.
        /// </summary>
        public CommodityUnitOfMeasure OverallGrossWeight
        {
            get
            {
                if (!this.CommodityBatches.Any())
                {
                    return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
                }

                var grossWeight = this.CommodityBatches.Cast<IAcquisitionBatch>().Sum(n => n.OverallGrossWeight.Value);
                var uom = this.CommodityBatches.Cast<IAcquisitionBatch>().First().OverallGrossWeight.UnitOfMeasure;
                return new CommodityUnitOfMeasure(uom, grossWeight);                
            }
        }

        /// <summary>
        /// Flattens each batch's container breakdown into one list in batch order; nothing is
        /// merged, so a container listed in two batches appears twice.
        /// </summary>
        public List<Tuple<ContainerInfo, CommodityUnitOfMeasure>> NetWeightByContainer
        {
            get { return this.CommodityBatches.Cast<IAcquisitionBatch>().SelectMany(n => n.NetWeightByContainer).ToList(); }
        }

        /// <summary>
        /// Flattens each batch's per-supplier breakdown into one list in batch order, without
        /// merging entries.
        /// </summary>
        public List<Tuple<AcquisitionDetails, CommodityUnitOfMeasure>> NetWeighByOwner
        {
            get { return this.CommodityBatches.Cast<IAcquisitionBatch>().SelectMany(n => n.NetWeighBySupplier).ToList(); }
        }

        public override DocumentType DocumentType
        {
            get { return DocumentType.VehicleLoadingDocument; }
        }
        
        /// <summary>
        /// The grade comes from the first ContainerBatch if one exists, otherwise from the first
        /// line item of the first OwnerBatch; with neither, or an owner batch with no line items,
        /// the empty grade is returned. An owner batch listed before a container batch still loses
        /// to the container batch.
        /// </summary>
        public CommodityGradeRef Grade()
        {
            if (!this.CommodityBatches.Any())
            {
                return CommodityGradeRef.CreateEmpty();
            }

            var containerBatch = this.CommodityBatches.OfType<ContainerBatch>().FirstOrDefault();
            if (containerBatch != null) return containerBatch.Grade;

            var ownerBatch = this.CommodityBatches.OfType<OwnerBatch>().FirstOrDefault();
            if (ownerBatch == null)
            {
                return CommodityGradeRef.CreateEmpty();
            }

            var lineItem = ownerBatch.LineItems.FirstOrDefault();
            if (lineItem == null)
            {
                return CommodityGradeRef.CreateEmpty();
            }

            return lineItem.Grade;
        }
     
        /// <summary>
        /// Adds one lazily evaluated sequence of anonymous rows per container or owner batch, and
        /// other batch types add nothing. Container rows take the grade from the batch and the
        /// acquisition from each line item, owner rows the reverse, so callers get a list of
        /// sequences rather than flat rows.
        /// </summary>
        public List<object> BatchBreakDown()
        {
            var tuples = new List<object>();

            foreach (var batcha in this.CommodityBatches)
            {
                var containerBatch = (batcha as ContainerBatch);
                if(containerBatch != null)
                {
                    var result = containerBatch.LineItems.Select(lineItem => new { DocumentReference = lineItem.BatchPostingDocument, Acquisition = lineItem.AcquisitionDetails, Grade = containerBatch.Grade, Weight = lineItem.GrossWeight });
                    tuples.Add(result);
                }
                else
                {
                    var ownerBatch = (batcha as OwnerBatch);
                    if(ownerBatch != null)
                    {
                        var result = ownerBatch.LineItems.Select(lineItem => new { DocumentReference = ownerBatch.DocumentReference, Acquisition = ownerBatch.AcquisitionDetails, Grade = lineItem.Grade, Weight = lineItem.GrossWeight });
                        tuples.Add(result);
                    }
                }
            }

            return tuples;
        }

        /// <summary>
        /// Each handler runs before AddCommandToExecute, so a command whose handler throws is not
        /// recorded. The expected order is create, then line items, then confirm; add and confirm
        /// both reject any status other than New.
        /// </summary>
        public override void Apply(Command command)
        {
            switch (command.CommandType)
            {
                case Commands.CommandType.CreateVehicleLoadingDocument:
                    ApplyCreateCommand(command);
                    this.AddCommandToExecute(command);
                    break;

                case Commands.CommandType.AddVehicleLoadingDocumentLineItem:
                    ApplyAddLineItem(command);
                    this.AddCommandToExecute(command);
                    break;

                case Commands.CommandType.ConfirmVehicleLoading:
                    AddlyConfirm(command);
                    this.AddCommandToExecute(command);
                    break;              

                default:
                    throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid command passed to vehicle loading document");
            }
        }

        void ApplyCreateCommand(Command command)
        {
            var createCommand = command as CreateVehicleLoadingDocumentCommand;
            ValidateCreateCommandFields(createCommand);

            // Header checks run in order and the first failure throws, and since no field is
            // assigned until all checks pass, a rejected create leaves the document unchanged.
            if (createCommand.DocumentIssuerRoute == RouteRef.CreateEmpty())
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "DocumentIssuer route cannot be Route Empty");
            }

            if (createCommand.Route.Id == Guid.Empty)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Route Id is not set");
            }

            if (createCommand.Centre.Id == Guid.Empty)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Centre Id is not set");
            }

            if (createCommand.Transporter == null || createCommand.Transporter.Id == Guid.Empty)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid transporter");
            }

            if (createCommand.CommoditySourceCostCentre == null || createCommand.CommoditySourceCostCentre.Id == Guid.Empty)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid commodity source cost centre");
            }

            this.Id = createCommand.ApplyToDocument.Id;
            this.Status = VehicleLoadingDocumentStatus.New;
            this.DocumentReference = createCommand.DocumentReference;
            this.DocumentIssuerCostCentre = createCommand.DocumentIssuerCostCentre;
            this.DocumentDate = createCommand.DocumentDateIssued;
            this.Route = createCommand.Route;
            this.Centre = createCommand.Centre;
            this.Transporter = createCommand.Transporter;
            this.CommoditySourceCostCentre = createCommand.CommoditySourceCostCentre;
            this.DocumentIssuerRoute = createCommand.DocumentIssuerRoute;
            // Coordinates are taken only as a pair; if either is missing, both keep their current
            // values.
            if(createCommand.Longitude.HasValue && createCommand.Latitude.HasValue)
            {
                this.Longitude = createCommand.Longitude.Value;
                this.Lattitude = createCommand.Latitude.Value;
            }
            
        }


        void ApplyAddLineItem(Command command)
        {
            if (this.Status != VehicleLoadingDocumentStatus.New)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid status");
            }

            var addLineItem = command as AddVehicleLoadingDocumentLineItemCommand;
            this.ValidateCommandFields(addLineItem);

            // The line item id is the batch id, so line items and CommodityBatches stay paired one
            // to one by id.
            var lineItem = new VehicleLoadingDocumentLineItem
            {
                Id = addLineItem.Batch.Id,
                BatchReference = addLineItem.Batch.GetBatchRef(),
            };

            this.LineItems.Add(lineItem);
            this.CommodityBatches.Add(addLineItem.Batch);            
        }

        void AddlyConfirm(Command command)
        {
            if (this.Status != VehicleLoadingDocumentStatus.New)
            {
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid status");
            }

            var concreteCommand = command as ConfirmVehicleLoadingDocumentCommand;
            this.ValidateCommandFields(concreteCommand);
            // Once Confirmed, no more line items can be added and BatchedFieldAcquisitionBatches
            // starts returning a batch.
            this.Status = VehicleLoadingDocumentStatus.Confirmed;
        }


    }
}

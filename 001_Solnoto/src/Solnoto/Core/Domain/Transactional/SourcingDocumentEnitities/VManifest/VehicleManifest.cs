/*
 * Models a vehicle manifest document whose state changes only through commands. Apply sends each
 * supported command type to a private handler that validates it and mutates state, then records it
 * with AddCommandToExecute. Loading batches build up line items and commodity batches, unloads are
 * recorded against the remaining weight, and confirmation moves the status from New to
 * BatchesLoaded. After that, exactly one weighbridge or flatbed inspection workflow is created and
 * fed delegated commands, until weighing confirmation sets WeighingConfirmed and WeighedWeight.
 * Gross, tare and manifest weights, the grade breakdown and the batched batch are recomputed on
 * every read, and the batched batch getter also keeps line item ids stable across reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest
{
    public class VehicleManifest : SourcingDocument
    {
        public override DocumentType DocumentType
        {
            get { return DocumentType.VehicleManifest; }
        }

        /// <summary>
        /// The base id is Guid.Empty; the real Id is assigned when the create command is applied.
        /// All collections start empty rather than null, so Count, Any and Sum in the getters and
        /// handlers work before any command arrives.
        /// </summary>
        public VehicleManifest():base(Guid.Empty)
        {
            LineItems = new List<VehicleManifestLineItem>();
            UnloadedLineItems = new List<VehicleManifestUnloadLineItem>();
            CommodityBatches = new List<CommodityBatch>();
            WeighedWeight = CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
            BatchedBatchLineItemIds = new List<Tuple<Guid, CommodityBatchRef>>();
        }

        public CostCentreRef HubReceivedAt { get; set; }

        public UserRef Clerk { get; set; }

        public double? Longitude { get; set; }

        public double? Lattitude { get; set; }
        public TransporterRef Transporter { get; set; }

        /// <summary>
        /// Depends on which inspection workflow is attached. A weighbridge workflow gives its
        /// loaded vehicle weight. A flatbed workflow gives the sum of each line's gross value, in
        /// the unit of the first line. With no workflow, or any other type, the result is an empty
        /// measure. First() throws when the flatbed workflow has no lines.
        /// </summary>
        public CommodityUnitOfMeasure GrossWeight
        {
            get 
            {
                if (InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument != null)
                {
                    var w = InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument;
                    return w.LoadedVehicleWeight;
                }

                if (InspectionWorkflowDocument as FlatbedInspectionWeighingWorkflowDocument != null)
                {
                    var w = InspectionWorkflowDocument as FlatbedInspectionWeighingWorkflowDocument;
                    var gross = w.WeighingWorkflowLineItems.Sum(o => o.GrossWeight.Value);
                    var first = w.WeighingWorkflowLineItems.First();
                    return new CommodityUnitOfMeasure(first.GrossWeight.UnitOfMeasure, gross);
                }
                return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();

            }
        }

        /// <summary>
        /// For a weighbridge, tare is the unloaded vehicle weight plus container tare kilos times
        /// the number of containers, both taken from the first line item. For example, 8000
        /// unloaded with 2 containers of 2200 gives 8000 + 4400 = 12400. The unit comes from the
        /// loaded vehicle weight.
        /// </summary>
        public CommodityUnitOfMeasure TareWeight
        {
            get
            {
                if (InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument != null)
                {
                    var w = InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument;
                    var li = w.WeighingWorkflowLineItems.First();
                    var contWeight = li.ShippingContainerInfo.ContainerTareValueKilos * li.ShippingContainerInfo.NoContainers;
                    var tare = w.UnloadedVehicleWeight.Value + contWeight;

                    return new CommodityUnitOfMeasure(w.LoadedVehicleWeight.UnitOfMeasure,tare);
                }

                if (InspectionWorkflowDocument as FlatbedInspectionWeighingWorkflowDocument != null)
                {
                    // Flatbed line TareWeight is summed directly as a number, unlike GrossWeight,
                    // which is read through its Value.
                    var w = InspectionWorkflowDocument as FlatbedInspectionWeighingWorkflowDocument;
                    var tare = w.WeighingWorkflowLineItems.Sum(o => o.TareWeight);
                    var first = w.WeighingWorkflowLineItems.First();
                    return new CommodityUnitOfMeasure(first.GrossWeight.UnitOfMeasure, tare);
                }
                return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();

            }
        }

        public VehicleManifestStatus Status { get; set; }

        public List<VehicleManifestLineItem> LineItems { get; set; }
        public List<VehicleManifestUnloadLineItem> UnloadedLineItems { get; set; }

        public List<CommodityBatch> CommodityBatches { get; set; }

        public InspectionWorkflowDocument InspectionWorkflowDocument { get; set; }

        /// <summary>
        /// True once the batched batch getter has assigned line item ids for the first time; it
        /// decides which branch that getter takes.
        /// </summary>
        private bool BatchedBatchIdsSet { get; set; }
        /// <summary>
        /// Id given to the batched batch view. It is generated when the first loading batch is
        /// added to an empty manifest, and stays Guid.Empty until then.
        /// </summary>
        private Guid BatchedBatchId { get; set; }
        /// <summary>
        /// Pairs each generated batched batch line item id with the batch reference it belongs to,
        /// so that repeated reads of the batched batch reuse the same id for the same batch.
        /// </summary>
        private List<Tuple<Guid, CommodityBatchRef>> BatchedBatchLineItemIds { get; set; }


        /// <summary>
        /// Get the batched loading weight from the loading documents
        /// </summary>
        public BatchedBatch BatchedVehicleLoadingDocuments
        {
            // This getter mutates state: every read rebuilds the line items and may add entries to
            // the id map. Callers such as ManifestWeight read it more than once per evaluation.
            get
            {
                if (LineItems.Count < 1 || CommodityBatches.Count < 0)
                    return null;
                
                BatchedBatch bb = new BatchedBatch()
                {
                   Id = BatchedBatchId,
                   ParentDocument = GetDocumentRef(),
                };


                // First read: each commodity batch gets a fresh Guid, and every pair is recorded.
                // For example, batches A and B get ids a1 and b1, both are stored, and the flag is
                // set.
                if (!BatchedBatchIdsSet)
                {
                    //set up the batch line items
                    bb.LineItems = CommodityBatches.Select(
                            n => new BatchedBatchLineItem()
                            {
                               Id = Guid.NewGuid(),
                               Batch  = n.GetBatchRef()
                            }).ToList();

                    bb.CommodityBatches = CommodityBatches;

                    //set up the tuple items and ids
                    bb.LineItems.ForEach(p =>
                       {
                           BatchedBatchLineItemIds.Add(Tuple.Create(p.Id, p.Batch));
                       });
                   BatchedBatchIdsSet = true;

                    return bb;
                }


                // Later reads start every line at Guid.Empty, then take the id from the map by
                // matching the batch reference with Equals. If C was loaded after the first read,
                // C gets a new id c1 that is appended, while A and B reuse a1 and b1.
                bb.LineItems = CommodityBatches.Select(
                           n => new BatchedBatchLineItem()
                           {
                              Id = Guid.Empty,
                              Batch  = n.GetBatchRef()
                           }).ToList();

                bb.CommodityBatches = CommodityBatches;
                // ToList copies the list, not the items, so the ids set inside the lambda land on
                // the items held in bb.LineItems.
                bb.LineItems.ToList().ForEach(
                    o =>
                        {
                            var found = BatchedBatchLineItemIds.FirstOrDefault(i => i.Item2.Equals(o.Batch));
                            if (found == null)
                            {
                                var newId = Guid.NewGuid();
                                BatchedBatchLineItemIds.Add(Tuple.Create(newId, o.Batch));
                            }

                            o.Id = BatchedBatchLineItemIds.First(i => i.Item2.Equals(o.Batch)).Item1;
                        });

                return bb;
            }
        }

        /// <summary>
        /// Overall gross value of the batched batch minus everything already unloaded. For example,
        /// 10000 loaded with 3000 unloaded gives 7000. The unit comes from the batched batch's net
        /// weight. With no loaded line items the result is zero kilos.
        /// </summary>
        public CommodityUnitOfMeasure ManifestWeight
        {
            get
            {
               
                if(BatchedVehicleLoadingDocuments == null)
                   return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, Decimal.Zero);

                return new CommodityUnitOfMeasure(BatchedVehicleLoadingDocuments.OverallNetWeight.UnitOfMeasure, BatchedVehicleLoadingDocuments.OverallGrossweight.Value - TotalUnloadedWeight());
            }
        }

        public CommodityUnitOfMeasure WeighedWeight { get; set; }

        /// <summary>
        /// Returns one grade and net weight pair per commodity batch, but only when the inspected
        /// batch is a batched batch; otherwise the list is empty. Container batches supply their
        /// own grade. Owner batches use the grade of their first line item, so an owner batch with
        /// no lines throws. Batches of any other type are left out.
        /// </summary>
        public List<Tuple<CommodityGradeRef, CommodityUnitOfMeasure>> GradeBreakdown()
        {
            List<Tuple<CommodityGradeRef, CommodityUnitOfMeasure>> ret = new List<Tuple<CommodityGradeRef, CommodityUnitOfMeasure>>();
            if(InspectionWorkflowDocument != null
            && InspectionWorkflowDocument.InspectedBatch != null)
            {
                if (InspectionWorkflowDocument.InspectedBatch as BatchedBatch != null)
                {
                    var bb = InspectionWorkflowDocument.InspectedBatch as BatchedBatch;
                    foreach (var b in bb.CommodityBatches)
                    {
                        if (b as ContainerBatch != null)
                        {
                            var cb = b as ContainerBatch;
                            var weight = cb.OverallNetWeight;
                            var grade = cb.Grade;
                            ret.Add(Tuple.Create(grade, weight));
                        }

                        if (b as OwnerBatch != null)
                        {
                            var ob = b as OwnerBatch;
                            var weight = ob.OverallNetWeight;
                            var grade = ob.LineItems[0].Grade;
                            ret.Add(Tuple.Create(grade, weight));
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Each handler runs before AddCommandToExecute, so a command whose handler throws is never
        /// recorded. Command types not listed here are rejected with an exception.
        /// </summary>
        public override  void Apply(Command command)
        {
            switch (command.CommandType)
            {
                case CommandType.CreateVehicleManifestII :
                    ApplyCreateCommand(command);
                    AddCommandToExecute(command);
                     break;
                case CommandType.AddVehicleManifestIIVehicleLoadingBatch:
                    ApplyAddVehicleLoadingBatch(command);
                    AddCommandToExecute(command);
                    break;

                case CommandType.AddVehicleManifestIIVehicleUnLoadingDetails :
                    ApplyAddVehicleUnLoadingDetails (command);
                     AddCommandToExecute(command);
                    break;
                case CommandType.ConfirmVehicleManifestII :
                    ApplyConfirm(command);
                    AddCommandToExecute(command);
                     break;

                case CommandType.CreateVehicleManifestWeighbridgeWeighingWorkflow:
                    CreateWeighbridgeWorkflow(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeight:
                    AddWeighbridgeLoadedWeight(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeight:
                    AddWeighbridgeUnloadedWeight(command);
                     AddCommandToExecute(command);
                    break;
                case CommandType.AddVehicleManifestWeighbridgeWorkflowContainerInfo:
                    AddWeighbridgeContainerInfo(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.ConfirmVehicleManifestWeighbridgeWorkflow:
                    ConfirmWeighbridgeWorkflow(command);
                     AddCommandToExecute(command);
                    break;

                case CommandType.CreateVehicleManifestFlatbedWeighingWorkflow:
                    ApplyCreateFlatbedWeighingWorkflowCommand(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.VehicleManifestInspectionFlatbedAddLineItem:
                    ApplyFlatbedWeighingWorkflowAddLineItemCommand(command);
                    AddCommandToExecute(command);
                    break;
                case CommandType.VehicleManifestConfirmFlatbedWeighingWorkflow:
                     ApplyConfirmFlatbed(command);
                     AddCommandToExecute(command);
                    break;
                default:
                    throw new DocumentException.DocumentApplyCommandException(command, this , "Invalid command passed to vehicle manifest document apply method");
            }

        }

        private void ApplyCreateCommand(Command command)
        {
           var c = command as CreateVehicleManifestIICommand;


           // The command is cast with as, so a command of the wrong class arrives here as null and
           // is passed to validation as null.
           ValidateCreateCommandFields(c);

           // Header fields are set before the hub and transporter checks below, so a create that
           // fails those checks still leaves these values assigned.
           Id = c.ApplyToDocument.Id;
           // A manifest already at BatchesLoaded keeps that status; every other status is reset to
           // New.
           if(Status != VehicleManifestStatus.BatchesLoaded)
               Status = VehicleManifestStatus.New;
           DocumentReference = c.DocumentReference;
           DocumentIssuerCostCentre = c.DocumentIssuerCostCentre;
           DocumentIssuerRoute = c.DocumentIssuerRoute;
           DocumentDate = c.DocumentDateIssued;
           Clerk = c.DocIssuerUser;

           if (!c.HubReceivedAt.IsValid().Item1)
               throw new DocumentException.DocumentApplyCommandException(c, this, c.HubReceivedAt.IsValid().Item2);
           // The receiving cost centre must be a hub; a valid cost centre of any other type is
           // rejected.
           if(c.HubReceivedAt.CostCentreType != CostCentreType.Hub)
                throw new DocumentException.DocumentApplyCommandException(c,this,"Hub received at must be valid cost centre type of hub");
           if (!c.Transporter.IsValid().Item1)
                throw new DocumentException.DocumentApplyCommandException(c, this, c.Transporter.IsValid().Item2);



            HubReceivedAt = c.HubReceivedAt;
            Transporter = c.Transporter;

            // Coordinates are stored only when both are supplied. If either is missing, the method
            // returns early and keeps any earlier values.
            if (!c.Longitude.HasValue || !c.Latitude.HasValue)
                return;

            Longitude = c.Longitude;
            Lattitude = c.Latitude;
        }

        /// <summary>
        /// Adds one vehicle loading batch. The loading document and the batch's parent must both be
        /// vehicle loading documents, and the batch must carry at least one line item and one
        /// commodity batch.
        /// </summary>
        private void ApplyAddVehicleLoadingBatch(Command command)
        {
           var c = command as AddVehicleManifestIIVehicleLoadingBatchCommand;
            ValidateCommandFields(command);

            if (c.VehicleLoadingDocument.DocumentType != DocumentType.VehicleLoadingDocument)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Vehicle loading document documenttype should be of VehicleLoadingDocument");
           var batch = c.VehicleLoadingBatch;
            if(batch == null)
                throw new DocumentException.DocumentApplyCommandException(command,this,"The batch should be of Type batched batch");

            if(batch.ParentDocument.DocumentType != DocumentType.VehicleLoadingDocument)
                throw new DocumentException.DocumentApplyCommandException(command, this, "The batch type should have a parent document of VehicleLoadingDocument");

            if(!batch.LineItems.Any())
                throw new DocumentException.DocumentApplyCommandException(command, this, "The batch should have at least one line item");

            if(!batch.CommodityBatches.Any())
                throw new  DocumentException.DocumentApplyCommandException(command, this, "The batch should have at least one commodity batch");


            // The batched batch id is created only on the first load, while both lists are still
            // empty, so later loads keep the same id.
            if (!this.LineItems.Any() && !this.CommodityBatches.Any())
                this.BatchedBatchId = Guid.NewGuid();

            //Add line items for each loaded batch
            foreach (var li in batch.LineItems)
            {
                // Manifest line items are keyed by the loaded batch's id, so loading a batch that
                // is already present adds no second line.
                if (!LineItems.Any(i => i.Id == li.Batch.Id))
                    LineItems.Add(new VehicleManifestLineItem()
                    {
                        Id = li.Batch.Id,
                        BatchReference = li.Batch
                    });
            }
           
            
            //add commodity batch itself
            if(batch.CommodityBatches.Any())
                 CommodityBatches.AddRange(batch.CommodityBatches);

            // Distinct removes commodity batches that compare equal, so one batch loaded twice is
            // kept only once.
            CommodityBatches = CommodityBatches.Distinct().ToList();

        }


        /// <summary>
        /// Records an unload against the manifest. This is allowed only while the status is New,
        /// after at least one load, and for the manifest's own transporter.
        /// </summary>
        private void ApplyAddVehicleUnLoadingDetails(Command command)
        {
           var c = command as AddVehicleManifestIIVehicleUnLoadingDetailsCommand;
            ValidateCommandFields(command);

            if (Status != VehicleManifestStatus.New)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Must be status new");
             if (c.VehicleUnLoadingDocument.DocumentType != DocumentType.VehicleUnloadingDocument)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Vehicle unloading document documenttype should be of VehicleLoadingDocument");
            if (!LineItems.Any() || !CommodityBatches.Any())
                throw new DocumentException.DocumentApplyCommandException(command, this, "Cannot unload a vehicle manifest that has not been loaded");
             if (!c.Transporter.Equals(Transporter))
                throw new DocumentException.DocumentApplyCommandException(command, this, "Unloading does not belong to the same transporter");
            if(c.UnloadedWeight.Value <= 0)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid unloaded weight");
            // ManifestWeight already subtracts earlier unloads, so this caps the running total.
            // With 10000 loaded and 3000 unloaded the remaining weight is 7000: an unload of 7500
            // is rejected, and one of exactly 7000 is accepted.
            if((ManifestWeight.Value - c.UnloadedWeight.Value) < 0)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Cannot unload weight greater than actual manifest weight");

            // Each unload becomes its own line with a new id; TotalUnloadedWeight sums these
            // lines.
            var newUnloadLine = new VehicleManifestUnloadLineItem()
            {
              Id = Guid.NewGuid(),
              Commodity = c.Grade,
              UnloadWeight = c.UnloadedWeight
            };
            UnloadedLineItems.Add(newUnloadLine);
        }

        private void ApplyConfirm(Command command)
        {

            var c = command as ConfirmVehicleManifestCommand;
            ValidateCommandFields(c);

            // Confirmation is what allows a weighbridge workflow to be created and weights to be
            // added; until then the status stays New.
            Status = VehicleManifestStatus.BatchesLoaded;
        }

        /// <summary>
        /// Creates the weighbridge workflow from its delegated command. This requires BatchesLoaded
        /// status, a delegated command whose parent document reference equals this manifest's, and
        /// no existing inspection workflow.
        /// </summary>
        private void CreateWeighbridgeWorkflow(Command command)
        {
           var c = command as CreateVehicleManifestWeighbridgeWeighingWorkflowCommand;
            ValidateCommandFields(c);

            if (Status != VehicleManifestStatus.BatchesLoaded)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid status");

            var parentDoc = GetDocumentRef();
            if (!c.DelegatedCommand.ParentDocument.Equals(parentDoc))
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid parent document reference on delegated command");

            if (InspectionWorkflowDocument != null)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Inspection workflow document already exists" );

            var wb = new WeighbridgeInspectionWeighingWorkflowDocument();
            wb.Apply(c.DelegatedCommand);
            InspectionWorkflowDocument = wb;


        }
        /// <summary>
        /// Loaded weight is accepted only at BatchesLoaded status. An exception from the delegated
        /// apply is caught, including the NullReferenceException raised when no workflow exists
        /// yet, so in that case the weight is silently not recorded.
        /// </summary>
        private void AddWeighbridgeLoadedWeight(Command command)
        {
           var c = command as AddVehicleManifestWeighbridgeWeighingWorkflowLoadedWeightCommand;
            ValidateCommandFields(c);

            if (Status != VehicleManifestStatus.BatchesLoaded)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid status");

            try
            {
                InspectionWorkflowDocument.Apply(c.DelegatedCommand);
            }
            catch (Exception e)
            {
                //Document may throw exceptions if line info for container has not yet been set, but still need to allow the weighing to continue 
            }                  
 


        }
        /// <summary>
        /// Unlike the loaded weight, this handler has no status check before delegating, and
        /// failures are caught in the same way.
        /// </summary>
        private void AddWeighbridgeUnloadedWeight(Command command)
        {
           var c = command as AddVehicleManifestWeighbridgeWeighingWorkflowUnloadedWeightCommand;
            ValidateCommandFields(c);
            try
            {
                InspectionWorkflowDocument.Apply(c.DelegatedCommand);
            }
            catch (Exception e)
            {
                //Document may throw exceptions if line info for container has not yet been set, but still need to allow the weighing to continue 
            }                   
            
        }

        private void AddWeighbridgeContainerInfo(Command command)
        {
           var c = command as AddVehicleManifestWeighbridgeWorkflowContainerInfoCommand;
            ValidateCommandFields(c);

            try
            {
                // The null-conditional call makes this a no-op when no inspection workflow has
                // been created.
                InspectionWorkflowDocument?.Apply(c.DelegatedCommand);
            }
            catch (Exception e)
            {
                //Document may throw exceptions if line info for container has no yet been set, but still need to allow the weighing to continue   
            }               
            
        }

        /// <summary>
        /// The delegated confirm is not wrapped in try/catch, so an exception from it propagates
        /// and leaves the status and weighed weight unchanged.
        /// </summary>
        private void ConfirmWeighbridgeWorkflow(Command command)
        {
           var c = command as ConfirmVehicleManifestWeighbridgeWorkflowCommand;
            ValidateCommandFields(c);

            //A rejected confirmation is passed on, so the manifest is not marked as weighing confirmed
            InspectionWorkflowDocument.Apply(c.DelegatedCommand);


            //Update the vehicle manifest status
            Status = VehicleManifestStatus.WeighingConfirmed;

            //Update the weighed weight
            var wb = InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument;
            // Weighed weight is loaded minus unloaded vehicle weight, with no container tare
            // removed. For example, 20000 - 8000 gives 12000, in the loaded weight's unit.
            WeighedWeight = new CommodityUnitOfMeasure(wb.LoadedVehicleWeight.UnitOfMeasure, (wb.LoadedVehicleWeight.Value - wb.UnloadedVehicleWeight.Value));

        }

        /// <summary>
        /// Creates the flatbed workflow. The delegated command's parent must be this manifest, and
        /// only one inspection workflow may exist.
        /// </summary>
        private void ApplyCreateFlatbedWeighingWorkflowCommand(Command command)
        {
          var c = command as CreateVehicleManifestFlatbedWeighingWorkflowCommand;
            ValidateCommandFields(c);

            if (!c.DelegatedCommand.ParentDocument.Equals(GetDocumentRef()))
                throw new DocumentException.DocumentApplyCommandException(command, this, "Invalid parent document reference");

            if (InspectionWorkflowDocument != null)
                throw new DocumentException.DocumentApplyCommandException(command, this, "Inspection workflow document already exists");

            var wb = new FlatbedInspectionWeighingWorkflowDocument();
            wb.Apply(c.DelegatedCommand);
            InspectionWorkflowDocument = wb;
        }

        /// <summary>
        /// Forwards a flatbed line to the workflow without a try/catch, so its exceptions reach the
        /// caller, as does a missing workflow.
        /// </summary>
        private void ApplyFlatbedWeighingWorkflowAddLineItemCommand(Command command)
        {
            var c = command as VehicleManifestFlatbedWeighingWorkflowAddLineItemCommand;
            ValidateCommandFields(command);
            InspectionWorkflowDocument.Apply(c.DelegatedCommand);
        }

        /// <summary>
        /// Confirms the flatbed workflow, then sets WeighingConfirmed, in that order, so a failed
        /// confirm leaves the status unchanged.
        /// </summary>
        private void ApplyConfirmFlatbed(Command command)
        {
            var c = command as  VehicleManifestConfirmFlatbedWeighingWorkflowCommand;
            ValidateCommandFields(command);
            InspectionWorkflowDocument.Apply(c.DelegatedCommand);

            //Update the vehicle manifest status
            Status = VehicleManifestStatus.WeighingConfirmed;

            //Update the weighed weight
            var fb = InspectionWorkflowDocument as FlatbedInspectionWeighingWorkflowDocument;
            var li = fb.WeighingWorkflowLineItems.First();
            var grossSum = fb.WeighingWorkflowLineItems.Sum(o => o.GrossWeight.Value);
            var netSum = fb.WeighingWorkflowLineItems.Sum(o => o.NetWeight);
            // Weighed weight is the sum of the line net weights, in the first line's gross unit.
            // Lines of net 500 and 700 give 1200. First() throws when there are no lines.
            WeighedWeight = new CommodityUnitOfMeasure(li.GrossWeight.UnitOfMeasure, netSum);
        }


        /// <summary>
        /// Refused only while the status is New. The reconciliation is built from the batched batch
        /// getter, which may be null when nothing is loaded, and reading it may add to the id map.
        /// </summary>
        public VehicleManifestReconciliation GetVehicleManifestReconciliation()
        {
            if (Status == VehicleManifestStatus.New)
                throw new Exception("Document must be confirmed in order to generate manifest reconciliation");

            return VehicleManifestReconciliation.Generate(BatchedVehicleLoadingDocuments);
        }

        /// <summary>
        /// Returns None when no workflow exists, otherwise the kind of workflow attached. Because
        /// the flatbed check runs last, it would take precedence.
        /// </summary>
        public Utility.WeighType WeighMethod()
        {
            var ret = Utility.WeighType.None;

            if(InspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument != null)
                ret = Utility.WeighType.WeighBridge ;

            if (InspectionWorkflowDocument as FlatbedInspectionWeighingWorkflowDocument != null)
                ret = Utility.WeighType.Flatbed;

            return ret ;
        }

        /// <summary>
        /// Like the reconciliation, this is refused only while the status is New; the GRN is built
        /// from the whole manifest.
        /// </summary>
        public TransporterGRN GenerateTransporterGrn()
        {
            if (Status == VehicleManifestStatus.New)
                throw new Exception("Document must be confirmed in order to generate Transporter GRN");
            return TransporterGRN.GenerateTransporterGrn(this);
        }

        /// <summary>
        /// Unlike the GRN and the reconciliation, the weigh ticket has no status check here.
        /// </summary>
        public WeighTicket GenerateWeighTicket()
        {
            return WeighTicket.GenerateFromVehicleManifest(this);
        }

        /// <summary>
        /// Adds the raw unload values without converting units. It returns 0 when nothing has been
        /// unloaded.
        /// </summary>
        public decimal TotalUnloadedWeight()
        {
           return  UnloadedLineItems.Sum(i => i.UnloadWeight.Value);
        }

        /// <summary>
        /// False until at least one line item and one commodity batch exist. It is also false at
        /// BatchesLoaded, and true at any other status, such as New.
        /// </summary>
        public bool CanUnload()
        {
            if(LineItems.Count < 1 || CommodityBatches.Count < 1)
                return false;
            if(Status == VehicleManifestStatus.BatchesLoaded)
                return false;
            return true;
        }

    }
}

/*
 * Turns a weighbridge weighing of a hub acquisition into an owner batch. Validation matches the
 * flatbed hub acquisition strategy: an exact OwnerBatch type, the shared WeighingStrategy checks,
 * then non-empty acquisition details. Generation takes the vehicle's loaded weight minus its
 * unloaded weight as the load. It then appends one owner batch line item per weighing line to the
 * submitted batch and returns it.
 */
using System;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;


namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    class HubAcquisitionWeighingWeighbridgeStrategy: WeighingStrategy, IInspectionTypeStrategy
    {
        public Tuple<bool, string> ValidateSubmittedForInspectionBatch(InspectionWorkflowDocument inspectionWorkflowDocument, CommodityBatch commodityBatch)
        {
            if (commodityBatch == null)
            {
                return Tuple.Create(false, "Commodity batch is null");     
            }
            // Only the exact runtime type OwnerBatch passes; subclasses are rejected.
            if (commodityBatch.GetType() != typeof(OwnerBatch))
            {
                return Tuple.Create(false, "Commodity batch should be of type Owner Batch");   
            }

            // Shared failures are returned unchanged, before the acquisition details check.
            var result = ValidateSubmittedBatch(commodityBatch);
            if (result.Item1 == false)
            {
                return result;
            }

            var ob = commodityBatch as OwnerBatch;
            if (ob.AcquisitionDetails.IsEmpty())
            {
                return Tuple.Create(false, "Hub acquisition is for a single owner, must set acquisition details");     
            }

            return Tuple.Create(true, "");
        }

        public CommodityBatch GenerateInspectedBatch(InspectionWorkflowDocument inspectionWorkflowDocument) 
        {
            var sourceBatch = inspectionWorkflowDocument.BatchSubmittedForInspection as OwnerBatch;   
            var doc = (inspectionWorkflowDocument as WeighbridgeInspectionWeighingWorkflowDocument);
            // The load is the loaded vehicle weight minus the unloaded weight; e.g. 12,500 loaded
            // and 8,000 unloaded give 4,500.
            var sourceVehicleNetTotalWeight = (doc.LoadedVehicleWeight.Value - doc.UnloadedVehicleWeight.Value);
            // The vehicle net weight is split evenly between the line items, so the load is
            // counted once in the batch total.
            var lineItemCount = doc.WeighingWorkflowLineItems.Count();
            // With 3 line items, the 4,500 above gives each line item a gross weight of 1,500,
            // recorded as kilos.
            foreach (var li in doc.WeighingWorkflowLineItems)
            {
                var obli = new OwnerBatchLineItem()
                               {
                                   Id = Guid.NewGuid(),
                                   ContainerInfo = li.ShippingContainerInfo,
                                   Grade = li.Grade,
                                   HarvestDate = li.HarvestDate,
                                   GrossWeight = new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, sourceVehicleNetTotalWeight / lineItemCount),
                                   BatchPostingType = BatchPostingType.SourceDocument,
                                   BatchPostingDocument = doc.ParentDocument
                               };
                // Items are added to the submitted batch's existing line items and post against
                // the workflow document's parent document.
                sourceBatch.LineItems.Add(obli);
            }
            return sourceBatch;
        }

    }
} 

/*
 * Checks a batched batch sent for hub reception weighbridge weighing and returns it unchanged as
 * the inspected batch. Validation needs a non-null batch of the exact type BatchedBatch, a pass of
 * the shared WeighingStrategy checks, and at least one line item.
 */
using System;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;


namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    class HubReceptionWeighingWeighbridgeStrategy: WeighingStrategy, IInspectionTypeStrategy
    {

        public Tuple<bool, string> ValidateSubmittedForInspectionBatch(InspectionWorkflowDocument inspectionWorkflowDocument, CommodityBatch commodityBatch)
        {
            if (commodityBatch == null)
            {
                return Tuple.Create(false, "Commodity batch is null");     
            }
            // The exact type check rejects subclasses of BatchedBatch.
            if (commodityBatch.GetType() != typeof(BatchedBatch))
            {
                return Tuple.Create(false, "Commodity batch should be of type Batched Batch");   
            }

            var result = ValidateSubmittedBatch(commodityBatch);
            if (result.Item1 == false)
            {
                return result;
            }

            var bb = commodityBatch as BatchedBatch;
            // Only the line item list is checked here; unlike the flatbed reception strategy, the
            // commodity batch list is not.
            if (bb.LineItems.Count() == 0)
            {
                return Tuple.Create(false, "Hub reception batched batch must have at least one batched batch");     
            }

            return Tuple.Create(true, "");
        }

        public CommodityBatch GenerateInspectedBatch(InspectionWorkflowDocument inspectionWorkflowDocument)
        {
            // The submitted batch is handed back as the inspected batch without reading the
            // weighing document.
            var sourceBatch = inspectionWorkflowDocument.BatchSubmittedForInspection as BatchedBatch;  
            //Don't need to do anything here, batched batch determined by the transferRdcHubOut
            return sourceBatch;
        }

    }
} 

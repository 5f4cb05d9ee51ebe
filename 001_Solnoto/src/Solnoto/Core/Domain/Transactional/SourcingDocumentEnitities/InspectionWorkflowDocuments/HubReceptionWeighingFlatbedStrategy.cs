/*
 * Checks a batched batch sent for hub reception flatbed weighing and hands it back unchanged as
 * the inspected batch. Validation needs a non-null batch of the exact type BatchedBatch, a pass of
 * the shared WeighingStrategy checks, and at least one line item and one commodity batch.
 */
using System;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;


namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    internal class HubReceptionWeighingFlatbedStrategy : WeighingStrategy, IInspectionTypeStrategy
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
            // An empty line item list or an empty commodity batch list fails validation, so both
            // must hold at least one entry.
            if ((!bb.LineItems.Any()) || (!bb.CommodityBatches.Any()))
            {
                return Tuple.Create(false, "Hub reception batched batch must have at least one commodity batch");     
            }

            return Tuple.Create(true, "");
        }

        public CommodityBatch GenerateInspectedBatch(InspectionWorkflowDocument inspectionWorkflowDocument)
        {
            // The submitted batch is returned as is; no weighing data is written into it.
            var sourceBatch = inspectionWorkflowDocument.BatchSubmittedForInspection as BatchedBatch;  
            var doc = (inspectionWorkflowDocument as FlatbedInspectionWeighingWorkflowDocument);
            //Don't need to do anything here, batched batch determined by the transferRdcHubOut
            return sourceBatch;
        }

    }
} 

/*
 * Turns a flatbed weighing of a hub acquisition into an owner batch. Validation accepts only a
 * non-null batch whose runtime type is exactly OwnerBatch. It then runs the shared
 * WeighingStrategy checks and requires acquisition details, because the batch belongs to a single
 * owner. Generation appends one owner batch line item per flatbed weighing line to the submitted
 * batch and returns that same batch.
 */
using System;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;


namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    class HubAcquisitionWeighingFlatbedStrategy: WeighingStrategy, IInspectionTypeStrategy
    {
        public Tuple<bool, string> ValidateSubmittedForInspectionBatch(InspectionWorkflowDocument inspectionWorkflowDocument, CommodityBatch commodityBatch)
        {
            if (commodityBatch == null)
            {
                return Tuple.Create(false, "Commodity batch is null");     
            }
            // The exact type comparison rejects subclasses of OwnerBatch as well as other batch
            // types.
            if (commodityBatch.GetType() != typeof(OwnerBatch))
            {
                return Tuple.Create(false, "Commodity batch should be of type Owner Batch");   
            }

            var result = ValidateSubmittedBatch(commodityBatch);
            // Shared failures are returned unchanged, before the acquisition details check.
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
            var doc = (inspectionWorkflowDocument as FlatbedInspectionWeighingWorkflowDocument);
            // Line items are appended to those the submitted batch already holds. Each takes the
            // weighing's gross weight, container info, grade and harvest date, and posts against
            // the workflow document's parent document.
            foreach (var li in doc.WeighingWorkflowLineItems)
            {
                var obli = new OwnerBatchLineItem()
                               {
                                   Id = Guid.NewGuid(),
                                   ContainerInfo = li.WeighingContainerInfo,
                                   Grade = li.Grade,
                                   GrossWeight = li.GrossWeight,
                                   BatchPostingType = BatchPostingType.SourceDocument,
                                   BatchPostingDocument = doc.ParentDocument,
                                   HarvestDate = li.HarvestDate
                               };
                sourceBatch.LineItems.Add(obli);
            }
            return sourceBatch;
        }

    }
} 

/*
 * Validates an OwnerBatch submitted for reception grading batch weighing and returns the submitted
 * batch unchanged as the inspected batch. It makes the same checks as the container strategy
 * except the container-count rule. InspectionWorkflowDocument selects it only when the batch's
 * runtime type is exactly OwnerBatch.
 */
using System;
using System.Linq;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    internal class BatchWeighingWithOwnerBatchStrategy:WeighingStrategy,IInspectionTypeStrategy
    {

        public Tuple<bool, string> ValidateSubmittedForInspectionBatch(InspectionWorkflowDocument inspectionWorkflowDocument ,CommodityBatch commodityBatch)
        {

            if (commodityBatch == null)
                return Tuple.Create(false, "Commodity batch is null");

            // This is an exact type match, so subclasses of OwnerBatch are rejected.
            if (commodityBatch.GetType() != typeof (OwnerBatch))
                return Tuple.Create(false, "Commodity batch should be of type Batched Batch");

            var baseValidation = ValidateSubmittedBatch(commodityBatch);
            if (baseValidation.Item1 == false)
                return baseValidation;

            var ownerBatch = commodityBatch as OwnerBatch;
            if (!ownerBatch.LineItems.Any())
                return Tuple.Create(false, "Owner batches must have  at least one line item");

            // This is a lazy projection, so IsValid is evaluated again by each enumeration. On
            // failure the Item2 texts of all line items are joined with commas.
            var validatedLineItems = ownerBatch.LineItems.Select(n => n.IsValid());

            if (validatedLineItems.Any(n => n.Item1 == false))
                return Tuple.Create(false, string.Join(",", validatedLineItems.Select(n => n.Item2)));

            return Tuple.Create(true, "");
        }


        /// <summary>
        /// Batch weighing records weights on its own document; the submitted batch is returned
        /// unchanged.
        /// </summary>
        public CommodityBatch GenerateInspectedBatch(InspectionWorkflowDocument inspectionWorkflowDocument)
        {
            return inspectionWorkflowDocument.BatchSubmittedForInspection;
        }
    }
}

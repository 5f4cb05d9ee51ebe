/*
 * Validates a ContainerBatch submitted for reception grading batch weighing, and returns the
 * submitted batch unchanged as the inspected batch. InspectionWorkflowDocument.InspectionStrategy
 * picks this strategy for ContainerBatch and plain CommodityBatch batches. It runs the validation
 * before cloning the batch and calls GenerateInspectedBatch on confirm.
 */
using System;
using System.IO;
using System.Linq;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    internal class BatchWeighingWithContainerBatchStrategy:WeighingStrategy,IInspectionTypeStrategy
    {
        public Tuple<bool, string> ValidateSubmittedForInspectionBatch(InspectionWorkflowDocument inspectionWorkflowDocument ,CommodityBatch commodityBatch)
        {

            if (commodityBatch == null)
                return Tuple.Create(false, "Commodity batch is null");

            // Compares the exact runtime type, so a subclass of ContainerBatch or a plain
            // CommodityBatch fails here.
            if (commodityBatch.GetType() != typeof (ContainerBatch))
                return Tuple.Create(false, "Commodity batch should be of type container Batch");

            // The shared WeighingStrategy checks run first, and a failing result is returned as it
            // is.
            var baseValidation = ValidateSubmittedBatch(commodityBatch);
            if (baseValidation.Item1 == false)
                return baseValidation;

            var containerBatch = commodityBatch as ContainerBatch;

            if (!containerBatch.LineItems.Any())
                return Tuple.Create(false, "Container batches must have  at least one line item");

            // The Select is lazy, so IsValid runs again for each enumeration below. When any item
            // fails, the message joins the Item2 text of every line item, in order, separated by
            // commas.
            var validatedLineItems = containerBatch.LineItems.Select(n => n.IsValid());

            if (validatedLineItems.Any(n => n.Item1 == false))
                return Tuple.Create(false, string.Join(",", validatedLineItems.Select(n => n.Item2)));
             
            var containerInfo = containerBatch.ContainerInfo;

            // Exactly one container is accepted, so both zero and two or more fail.
            if (containerInfo.NoContainers != 1)
                return Tuple.Create(false, "A container batch can only have one container ");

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

/*
 * Provides the batch checks shared by the weighing strategies, collecting every failure into one
 * message instead of stopping at the first.
 */
using System;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;


namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    abstract class WeighingStrategy
    {
        #region IWeightingStrategy Members       
        /// <summary>
        /// Each failed check appends a comma-terminated message; e.g. an OwnerBatch with an empty
        /// Id and type None returns false with "Invalid commodity batch id,invalid commodity batch
        /// type,". Only when no message was added is the result true with an empty string.
        /// </summary>
        protected Tuple<Boolean, String> ValidateSubmittedBatch(CommodityBatch commodityBatch)
        {
            string ret = "";
            if (commodityBatch.Id == Guid.Empty)
            {
                // Only the exact type BatchedBatch may have an empty Id.
                if (commodityBatch.GetType() != typeof(BatchedBatch)) //batched batches can have an empty ID as they are always created by server
                {
                    ret += "Invalid commodity batch id,"; 
                }
            }
            // When the parent document reports itself invalid, its own validation message is
            // appended.
            if (commodityBatch.ParentDocument.IsValid().Item1 == false)
            {
                ret += string.Format("{0},", (commodityBatch.ParentDocument.IsValid().Item2));    
            }
            if (commodityBatch.CommodityBatchType == CommodityBatchType.None)
            {
                ret += "invalid commodity batch type,";
            }

            if (string.IsNullOrWhiteSpace(ret))
            {
                return Tuple.Create(true, "");
            }
            else
            {
                return Tuple.Create(false,ret);    
            }
        }
        #endregion  
    }
} 

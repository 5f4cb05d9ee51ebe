/*
 * Models a batch made of other commodity batches, kept in CommodityBatches alongside line items
 * that hold batch references. Combined net and gross weights come from treating each child batch
 * as an IAcquisitionBatch and adding up the child's own weight. Both weight getters turn any
 * failure into an empty measure rather than letting an exception escape.
 */
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using System;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches
{
    public class BatchedBatch : CommodityBatch
    {
        public BatchedBatch()
        {
            // Both lists start empty so the weight getters and callers can use them straight after
            // construction.
            LineItems = new List<BatchedBatchLineItem>();
            CommodityBatches = new List<CommodityBatch>();
        }

        public List<BatchedBatchLineItem> LineItems { get; set; }

        public List<CommodityBatch> CommodityBatches { get; set; }

        public override CommodityBatchType CommodityBatchType
        {
            get { return CommodityBatchType.Batched; }
        }

        public CommodityUnitOfMeasure OverallNetWeight
        {
            get
            {
                try
                {
                    // With no child batches this indexer throws, and the catch below returns an
                    // empty measure; a first batch that is not an IAcquisitionBatch also gives an
                    // empty measure.
                    var lks = CommodityBatches[0] as IAcquisitionBatch;

                    if (lks == null)
                    {
                        return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
                    }

                    if (!CommodityBatches.Any())
                    {
                        return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
                    }
                    var u = lks.OverallNetWeight.UnitOfMeasure;
                    // The first batch's unit labels the plain sum of every child's value, so 10 kg
                    // and 15 kg give 25 kg; a child that is not an IAcquisitionBatch makes Cast
                    // throw, which the catch turns into an empty measure.
                    var s = CommodityBatches.Cast<IAcquisitionBatch>().Sum(n => n.OverallNetWeight.Value);
                    return new CommodityUnitOfMeasure(u, s);

                }
                catch
                {
                    return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
                }
            }
        }

        public CommodityUnitOfMeasure OverallGrossweight
        {
            get
            {
                try
                {
                    var lks = CommodityBatches[0] as IAcquisitionBatch;

                    if (lks == null)
                    {
                        return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
                    }

                    if (!CommodityBatches.Any())
                    {
                        return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
                    }
                    var u = lks.OverallGrossWeight.UnitOfMeasure;
                    // Same rule as the net total: the first batch's unit, the summed gross values,
                    // and an empty measure on any exception.
                    var s= CommodityBatches.Cast<IAcquisitionBatch>().Sum(n => n.OverallGrossWeight.Value);
                    return new CommodityUnitOfMeasure(u, s); 
                }
                catch
                {
                    return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
                }
            }
        }

    }

    public class BatchedBatchLineItem
    {
        public Guid Id { get; set; }

        public CommodityBatchRef Batch { get; set; }

    }
}

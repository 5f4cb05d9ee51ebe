/*
 * Models a batch of commodity acquired from an owner as a list of line items, each holding a gross
 * weight in containers of one grade. Each item's net weight is its gross weight less container
 * tare. The batch sums those net weights for its overall net weight and groups them by container
 * and grade, or by container alone. It adds tare back to get a gross total in kilos. Net totals
 * take their unit from the gross weight of the first line item involved, and IsValid collects
 * error texts into one message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches
{
    public class OwnerBatch : CommodityBatch, IAcquisitionBatch
    {
        public OwnerBatch()
        {
            // Starts with an empty line item list so the weight getters can count it straight
            // away.
            LineItems = new List<OwnerBatchLineItem>();
        }

        public AcquisitionDetails AcquisitionDetails { get; set; }
        public List<OwnerBatchLineItem> LineItems { get; set; }

        /// <summary>
        /// Recomputed on every read: items with equal ContainerInfo and Grade form one group whose
        /// net weight is the sum of the items' net values, labelled with the unit of the group's
        /// first gross weight. For example, items netting 47 and 30 on the same container and grade
        /// give one entry of 77.
        /// </summary>
        public List<AggregatedOwnerBatchLineItem> AggregatedLineItems
        {
            get
            {
                return
                    LineItems.GroupBy(n => new {n.ContainerInfo, n.Grade})
                        .Select(n =>
                            new AggregatedOwnerBatchLineItem
                                {
                                    ContainerInfo = n.Key.ContainerInfo,
                                    Items = n.ToList(),
                                    Grade = n.Key.Grade,
                                    NetWeight = new CommodityUnitOfMeasure(n.First().GrossWeight.UnitOfMeasure, n.Sum(o => o.NetWeight))
                                }).ToList();
            }
        }

        public DocumentRef DocumentReference { get; set; }

        public override CommodityBatchType CommodityBatchType
        {
            get { return CommodityBatchType.Owner; }
        }

        public CommodityUnitOfMeasure OverallNetWeight
        {
            get
            {
                // An empty batch reports zero kilos rather than failing on LineItems[0].
                if (LineItems.Count() == 0)
                {
                    return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, 0);
                }
                var u = LineItems[0].GrossWeight.UnitOfMeasure;
                // Sums each item's net value (gross less tare) under the first item's gross unit;
                // items netting 47 and 30 give 77.
                var s = LineItems.Sum(n => n.NetWeight);
                return new CommodityUnitOfMeasure(u, s);
            }
        }

        /// <summary>
        /// Builds one tuple per distinct ContainerInfo with its summed net weight, all in the first
        /// item's unit; an empty batch yields an empty list.
        /// </summary>
        public List<Tuple<ContainerInfo, CommodityUnitOfMeasure>> NetWeightByContainer
        {
            get
            {
                if (LineItems.Count() == 0)
                {
                    return new List<Tuple<ContainerInfo, CommodityUnitOfMeasure>>();
                }
                var uomt = LineItems[0].GrossWeight.UnitOfMeasure;
                var r = LineItems.GroupBy(n => n.ContainerInfo).Select(n => new Tuple<ContainerInfo, CommodityUnitOfMeasure>(n.Key, new CommodityUnitOfMeasure(uomt, n.Sum(m => m.NetWeight))));
                return r.ToList();
            }
        }


        public CommodityUnitOfMeasure OverallGrossWeight
        {
            get
            {
                // The gross total is built from this net total plus container tare.
                var d = this.OverallNetWeight;

                if (!LineItems.Any())
                {
                    return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, 0);
                }

                var l = LineItems.Select(o => o.ContainerInfo).ToList();

                if (l.Any())
                {
                    // Tare is summed per container number group, multiplied by NoContainers.
                    // Example: two items on container "C1", each with one container of tare 2 kg,
                    // give a tare of 4 kg.
                    var tareWeight = l.GroupBy(i => i.ContainerNo).Sum(o => o.Sum(p => p.NoContainers * p.ContainerTareValueKilos));

                    // Tare values are in kilograms, so they are only added when the net total is
                    // also in kilos, and any other unit gives an empty measure; net 77 kg plus
                    // tare 4 kg gives 81 kg.
                    if (d.UnitOfMeasure == CommodityUnitOfMeasureType.Kilos)
                    {
                        return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, d.Value + tareWeight);
                    }
                    return CommodityUnitOfMeasure.EmptyCommodityUnitOfMeasure();
                }
                return d;
            }
        }

        /// <summary>
        /// Returns a single entry pairing this batch's AcquisitionDetails with its overall net
        /// weight.
        /// </summary>
        public List<Tuple<AcquisitionDetails, CommodityUnitOfMeasure>> NetWeighBySupplier
        {
            get
            {
                var d = new List<Tuple<AcquisitionDetails, CommodityUnitOfMeasure>>();
                var n = this.OverallNetWeight;
                d.Add(Tuple.Create(this.AcquisitionDetails, n));
                return d;
            }
        }

        /// <summary>
        /// Declared with new, so it hides the base IsValid: code holding a CommodityBatch reference
        /// calls the base version, not this one.
        /// </summary>
        public new Tuple<bool, string> IsValid()
        {
            // Each failed check appends a message ending in a comma, so several failures produce
            // one comma-separated text and no failure leaves s empty.
            string s = "";
            if (Id == null || Id == Guid.Empty)
            {
                if (this.GetType() != typeof(BatchedBatch))
                {
                    s += "Invalid commodity batch id,";
                }
            }
            // The parent document's own error text is copied into this batch's message.
            if (!ParentDocument.IsValid().Item1)
                s += string.Format("{0},", ParentDocument.IsValid().Item2);
            if (CommodityBatchType == CommodityBatchType.None)
            {
                s += "invalid commodity batch type,";
            }

            // An empty message means every check passed, giving a true result with an empty text.
            if (string.IsNullOrWhiteSpace(s))
            {
                return Tuple.Create(true, "");
            }
            return Tuple.Create(false, s);
        }

        /// <summary>
        /// Result row of AggregatedLineItems: the grouped items, their shared container and grade,
        /// and their combined net weight.
        /// </summary>
        public class AggregatedOwnerBatchLineItem
        {
            public CommodityUnitOfMeasure NetWeight { get; set; }

            public List<OwnerBatchLineItem> Items { get; set; }

            public ContainerInfo ContainerInfo { get; set; }

            public CommodityGradeRef Grade { get; set; }
        }

    

    }

    /// <summary>
    /// One weighing of a grade in containers for an owner batch; its net weight is derived from
    /// gross weight and tare, not stored.
    /// </summary>
    public class OwnerBatchLineItem : CommodityBatchLineItem
    {

        [Required]
        public ContainerInfo ContainerInfo { get; set; }

        [Required]
        public CommodityGradeRef Grade { get; set; }

        [Required]
        public DateTime HarvestDate { get; set; }

        /// <summary>
        /// Weight in kilograms
        /// </summary>
        [Required]
        public decimal NetWeight
        {
            // Example: a gross value of 50 with two containers of tare 1.5 gives a net value of
            // 47.
            get
            {
                // calc net weight by subtracting all container weights
                return GrossWeight.Value - (ContainerInfo.NoContainers*ContainerInfo.ContainerTareValueKilos);
            }
        }

        public override CommodityBatchType CommodityBatchType
        {
            get { return CommodityBatchType.Owner; }
        }

        /// <summary>
        /// Checks the container info and grade; if either fails, both messages are joined, so the
        /// text also includes whatever message the passing check returned.
        /// </summary>
        public override Tuple<bool, string> IsValid()
        {
            Tuple<bool, string> containerReferenceIsValid = ContainerInfo.IsValid();
            Tuple<bool, string> commoditygradeIsValid = Grade.IsValid();

            if (!containerReferenceIsValid.Item1 || !commoditygradeIsValid.Item1)
                return Tuple.Create(false, containerReferenceIsValid.Item2 + commoditygradeIsValid.Item2);

            else
            {
                return Tuple.Create(true, "");
            }
        }
    }
}

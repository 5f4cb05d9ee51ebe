/*
 * Models commodity batches: an abstract batch holds an Id, a reference and a type that each
 * subclass fixes, and an abstract line item reports its own validity. Field acquisition batches
 * give each line item its own container, and an item's gross weight is its net weight plus that
 * container's tare. Container batches share one container, grade and harvest date, and group their
 * line items by source document and supplier. Totals take their unit of measure from the first
 * line item and give zero kilos when there are no items. JSON serialization of both abstract types
 * goes through the converters named on them.
 */
using System;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches
{
    /// <summary>
    /// A physical goods stream - start to finish
    /// </summary>
    [JsonConverter(typeof(JsonBatchConverter))]
    public abstract  class CommodityBatch
    {
        public Guid Id { get; set; }
        public string BatchReference { get; set; }
        public abstract CommodityBatchType CommodityBatchType { get; }
        public DocumentRef ParentDocument { get; set; }

        /// <summary>
        /// Builds the reference from the current Id, BatchReference and the subclass's fixed type,
        /// so a reference taken before those are set carries the empty values.
        /// </summary>
        public CommodityBatchRef GetBatchRef()
        {
            return new CommodityBatchRef(Id, BatchReference, CommodityBatchType);
        }


    }

    /// <summary>
    /// A single item - part of a whole
    /// </summary>
    [JsonConverter(typeof(JsonBatchLineItemConverter))]
    public abstract class CommodityBatchLineItem
    {
        public Guid Id { get; set; }

        public CommodityUnitOfMeasure GrossWeight { get; set; }
        public BatchPostingType BatchPostingType { get; set; }
        public abstract CommodityBatchType CommodityBatchType { get; }
        public DocumentRef BatchPostingDocument { get; set; }
        /// <summary>
        /// Each subclass decides what validity means; ContainerBatchLineItem returns true with an
        /// empty message, or false with the failing parts' messages joined.
        /// </summary>
        public abstract Tuple<bool, string> IsValid();
    }




    public class FieldAcquisitionBatch : CommodityBatch, IAcquisitionBatch
    {
        public FieldAcquisitionBatch()
        {
            LineItems = new List<FieldAcquisitionBatchLineItem>();
        }

        public List<FieldAcquisitionBatchLineItem> LineItems { get; set; }

        public override CommodityBatchType CommodityBatchType
        {
            get
            {
                return CommodityBatchType.FieldAcquisition;
            }
        }

        /// <summary>
        /// Adds every item's NetWeight.Value and labels the sum with the first item's unit, with no
        /// conversion, so all items must share a unit; for example, 100 and 50 kilos give 150
        /// kilos.
        /// </summary>
        public CommodityUnitOfMeasure OverallNetWeight
        {
            get
            {
                if (!LineItems.Any())
                    return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, 0.0M);

                CommodityUnitOfMeasureType uomt = LineItems.First().NetWeight.UnitOfMeasure;
                return new CommodityUnitOfMeasure(uomt, LineItems.Sum(n => n.NetWeight.Value));
            }
        }

        /// <summary>
        /// Sums the derived per-item gross weights; for example, nets of 100 and 50 with tares of 2
        /// and 3 give 155 in the first item's unit.
        /// </summary>
        public CommodityUnitOfMeasure OverallGrossWeight
        {
            get
            {
                if (!LineItems.Any())
                    return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, 0.0M);

                CommodityUnitOfMeasureType uomt = LineItems.First().GrossWeight.UnitOfMeasure;
                return new CommodityUnitOfMeasure(uomt, LineItems.Sum(n => n.GrossWeight.Value));
            }
        }

        /// <summary>
        /// A new empty list is returned on every read, so callers get no per-container breakdown
        /// from this batch type.
        /// </summary>
        public List<Tuple<ContainerInfo, CommodityUnitOfMeasure>> NetWeightByContainer
        {
            //No way to identiy
            get { return new List<Tuple<ContainerInfo, CommodityUnitOfMeasure>>(); }
        }

        public List<Tuple<AcquisitionDetails, CommodityUnitOfMeasure>> NetWeighBySupplier
        {
            //No way to identiy
            get { return new List<Tuple<AcquisitionDetails, CommodityUnitOfMeasure>>(); }
        }


        /// <summary>
        /// Gathers every failure into one comma-terminated message instead of stopping at the
        /// first. An empty Id passes only when the runtime type is exactly BatchedBatch.
        /// ParentDocument must be assigned before calling, because this class's constructor does
        /// not set it.
        /// </summary>
        public Tuple<bool, string> IsValid()
        {
            string message = "";
            if (Id == Guid.Empty && GetType() != typeof(BatchedBatch))
                message += "Invalid commodity batch id,";
            // ParentDocument.IsValid() runs a second time to fetch its message.
            if (!ParentDocument.IsValid().Item1)
                message += string.Format("{0},", ParentDocument.IsValid().Item2);
            if (CommodityBatchType == CommodityBatchType.None)
                message += "invalid commodity batch type,";

            // Returns (true, "") only when nothing was appended; an empty Id alone yields (false,
            // "Invalid commodity batch id,").
            return string.IsNullOrWhiteSpace(message)
                      ? new Tuple<bool, string>(true, "")
                      : new Tuple<bool, string>(false, message);
        }
    }

    /// <summary>
    /// Does not derive from CommodityBatchLineItem, so it has no posting type or posting document.
    /// </summary>
    public class FieldAcquisitionBatchLineItem
    {
        public Guid Id { get; set; }
        public DocumentRef InspectionDocument { get; set; }
        public ContainerInfo ContainerInfo { get; set; }

        public CommodityUnitOfMeasure NetWeight { get; set; }



        /// <summary>
        /// Adds the container's tare to the net value as it stands and keeps the net weight's unit;
        /// for example, net 200 with tare 1.5 gives 201.5. NetWeight and ContainerInfo must both be
        /// set.
        /// </summary>
        public CommodityUnitOfMeasure GrossWeight
        {
            get
            {
                decimal gross = NetWeight.Value + ContainerInfo.ContainerTareValueKilos;
                CommodityUnitOfMeasureType uomt = NetWeight.UnitOfMeasure;
                return new CommodityUnitOfMeasure(uomt, gross);
            }
        }

        public CommodityGradeRef Grade { get; set; }
        public DateTime HarvestDate { get; set; }
    }




    public class ContainerBatch : CommodityBatch, IAcquisitionBatch
    {
        /// <summary>
        /// Fills the reference members with empty instances, so validation and the tare calculation
        /// can dereference them on a new batch.
        /// </summary>
        public ContainerBatch()
        {
            ParentDocument = new DocumentRef();
            ContainerInfo = new ContainerInfo();
            Grade = new CommodityGradeRef();
            LineItems = new List<ContainerBatchLineItem>();
        }
        public ContainerInfo ContainerInfo { get; set; }
        public CommodityGradeRef Grade { get; set; }
        public DateTime HarvestDate { get; set; }
        public List<ContainerBatchLineItem> LineItems { get; set; }

        /// <summary>
        /// Recomputed on each read by grouping items on the pair (DocumentReference,
        /// AcquisitionDetails). Each group's GrossWeight values are summed into NetWeight, using
        /// the group's first unit. Whether two items fall in one group depends on how those two
        /// types define equality; for example, three items where two share both members give two
        /// entries.
        /// </summary>
        public List<AggregatedContainerBatchLineItem> AggregatedLineItems
        {
            get
            {
                return LineItems.GroupBy(
                    n => new {n.DocumentReference,n.AcquisitionDetails}).Select(
                    n =>
                    new AggregatedContainerBatchLineItem()
                        {
                            Items = n.ToList(),
                            DocumentReference = n.Key.DocumentReference,
                            AcquisitionDetails = n.Key.AcquisitionDetails,
                            NetWeight =
                                new CommodityUnitOfMeasure(n.First().GrossWeight.UnitOfMeasure,
                                                           n.Sum(o => o.GrossWeight.Value))
                        }).ToList();
            }
        }

        /// <summary>
        /// Result shape of AggregatedLineItems: the grouped items, their shared keys and their
        /// summed weight.
        /// </summary>
        public class AggregatedContainerBatchLineItem
        {
            public CommodityUnitOfMeasure NetWeight { get; set; }
            public List<ContainerBatchLineItem> Items { get; set; }
            public DocumentRef DocumentReference { get; set; }
            public AcquisitionDetails AcquisitionDetails { get; set; }
        }

        public override CommodityBatchType CommodityBatchType
        {
            get
            {
                return CommodityBatchType.Container;
            }
        }

        /// <summary>
        /// Sums each item's GrossWeight, the same computation as OverallGrossWeight, and does not
        /// deduct TareWeight.
        /// </summary>
        public CommodityUnitOfMeasure OverallNetWeight
        {
            get
            {
                if (LineItems.Count() == 0)
                    return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, 0M);

                CommodityUnitOfMeasureType uomt = LineItems[0].GrossWeight.UnitOfMeasure;
                decimal grossWt = LineItems.Sum(n => n.GrossWeight.Value);
                return new CommodityUnitOfMeasure(uomt, grossWt);

            }
        }

        /// <summary>
        /// Whole-batch tare is the container count times the per-container tare in kilos; for
        /// example, 10 containers at 2.5 give 25. No total here subtracts it.
        /// </summary>
        public decimal TareWeight
        {
            get
            {
                return ContainerInfo.NoContainers * ContainerInfo.ContainerTareValueKilos;
            }
        }

        /// <summary>
        /// Uses the first item's unit with no conversion, and gives zero kilos when the batch has
        /// no items.
        /// </summary>
        public CommodityUnitOfMeasure OverallGrossWeight
        {
            get
            {
                if (LineItems.Count() == 0)
                    return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, 0M);

                CommodityUnitOfMeasureType uomt = LineItems[0].GrossWeight.UnitOfMeasure;
                decimal grossWt = LineItems.Sum(n => n.GrossWeight.Value);
                return new CommodityUnitOfMeasure(uomt, grossWt);

            }

        }

        /// <summary>
        /// Always holds exactly one entry, pairing the batch's single ContainerInfo with
        /// OverallNetWeight. That entry is zero kilos when there are no items.
        /// </summary>
        public List<Tuple<ContainerInfo, CommodityUnitOfMeasure>> NetWeightByContainer
        {
            get
            {
                var list = new List<Tuple<ContainerInfo, CommodityUnitOfMeasure>>();
                CommodityUnitOfMeasure cuom = OverallNetWeight;
                list.Add(new Tuple<ContainerInfo, CommodityUnitOfMeasure>(ContainerInfo, cuom));
                return list;
            }
        }


        /// <summary>
        /// Groups on AcquisitionDetails alone and sums gross weight per supplier, labelling every
        /// group with the first item's unit; for example, supplier A with 40 and 60 and supplier B
        /// with 30 give (A, 100) and (B, 30).
        /// </summary>
        public List<Tuple<AcquisitionDetails, CommodityUnitOfMeasure>> NetWeighBySupplier
        {
            get
            {
                if (LineItems.Count() == 0)
                    return new List<Tuple<AcquisitionDetails, CommodityUnitOfMeasure>>();

                CommodityUnitOfMeasureType uomt = LineItems[0].GrossWeight.UnitOfMeasure;
                var query = LineItems.GroupBy(n => n.AcquisitionDetails).Select(n =>
                                                                                new Tuple<AcquisitionDetails,
                                                                                    CommodityUnitOfMeasure>(
                                                                                    n.Key,
                                                                                    new CommodityUnitOfMeasure(
                                                                                        uomt,
                                                                                        n.Sum(m => m.GrossWeight.Value))));
                return query.ToList();
            }
        }

        /// <summary>
        /// Runs the same checks as FieldAcquisitionBatch.IsValid. ParentDocument is set by this
        /// constructor but can be replaced with null afterwards.
        /// </summary>
        public Tuple<bool, string> IsValid()
        {
            string message = "";
            if (Id == Guid.Empty && GetType() != typeof(BatchedBatch))
                message += "Invalid commodity batch id,";
            if (!ParentDocument.IsValid().Item1)
                message += string.Format("{0},", ParentDocument.IsValid().Item2);
            if (CommodityBatchType == CommodityBatchType.None)
                message += "invalid commodity batch type,";

            return string.IsNullOrWhiteSpace(message)
                      ? new Tuple<bool, string>(true, "")
                      : new Tuple<bool, string>(false, message);
        }

    }

    public class ContainerBatchLineItem : CommodityBatchLineItem
    {

        public DocumentRef DocumentReference { get; set; }
        /// <summary>
        /// Who aquired from so yo can pay
        /// </summary>
        public AcquisitionDetails AcquisitionDetails { get; set; }

        public override CommodityBatchType CommodityBatchType
        {
            get
            {
                return CommodityBatchType.Container;
            }
        }

        /// <summary>
        /// Both parts are validated before the check, so both messages are available. They are
        /// concatenated with no separator. DocumentReference and AcquisitionDetails must be
        /// assigned, because nothing here initialises them.
        /// </summary>
        public override Tuple<bool, string> IsValid()
        {
            Tuple<bool, string> docRefIsValid = DocumentReference.IsValid();
            Tuple<bool, string> aquisitionDetailesIsValid = AcquisitionDetails.IsValid();
            if (!docRefIsValid.Item1 || !aquisitionDetailesIsValid.Item1)
                return new Tuple<bool, string>(false, docRefIsValid.Item2+aquisitionDetailesIsValid.Item2);

            return new Tuple<bool, string>(true,"");
        }
    }
}

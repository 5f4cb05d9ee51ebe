/*
 * Base for inspection documents. It holds the batch submitted for inspection and the inspected
 * batch with their refs, and picks an inspection strategy from InspectionType. Derived documents
 * set InspectionType and Status New, then call CloneAndSetSubmittedForInspectionBatch, which
 * validates the batch with the chosen strategy and stores a JSON clone. On confirm they ask a
 * strategy for the inspected batch. JSON handling of the document goes through
 * JsonInspectionDocumentConverter.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Newtonsoft.Json;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    [JsonConverter(typeof(JsonInspectionDocumentConverter))]
    public abstract class InspectionWorkflowDocument : SourcingDocument
    {
        /// <summary>
        /// Starts with an empty Id and an empty inspected-batch ref, so the ref is non-null before
        /// any inspected batch exists.
        /// </summary>
        protected InspectionWorkflowDocument()
            : base(Guid.Empty)
        {
            InspectedBatchRef = CommodityBatchRef.EmptyRef();
        }
        public InspectionWorkflowDocumentStatus Status { get; set; }
        public DocumentRef ParentDocument { get; set; }
        public InspectionType InspectionType { get; set; }
        public CommodityBatch BatchSubmittedForInspection { get; set; }
        public CommodityBatchRef BatchSubmittedForInspectionRef { get; set; }
        public CommodityBatch InspectedBatch { get; set; }
        public CommodityBatchRef InspectedBatchRef { get; set; }

        protected void CloneAndSetSubmittedForInspectionBatch(CommodityBatch commodityBatch)
        {
            // Checks run in order: status New, a non-null batch, then strategy validation. Any
            // failure throws a plain Exception and leaves the stored batch untouched.
            if (this.Status != InspectionWorkflowDocumentStatus.New)
                throw new Exception("Failed set submitted for inspection batch");

            if (commodityBatch == null)
                throw new Exception("Invalid submitted for inspection batch");

            var validateResult = InspectionStrategy(commodityBatch).ValidateSubmittedForInspectionBatch(this, commodityBatch);

            if(!validateResult.Item1)
                throw new Exception(string.Format("Invalid submitted for inspection batch {0}",validateResult.Item2));

            // The JSON round trip builds a separate object graph. The clone's runtime type depends
            // on how CommodityBatch deserializes, and the strategies later compare it by exact
            // type.
            var batchToInspectJson = JsonConvert.SerializeObject(commodityBatch);
            var batchToInspectClone = JsonConvert.DeserializeObject<CommodityBatch>(batchToInspectJson);
            BatchSubmittedForInspection = batchToInspectClone;
             
            // The ref is taken from the clone, so both properties describe the same stored object.
            BatchSubmittedForInspectionRef = batchToInspectClone.GetBatchRef();
        }

        public abstract InspectionWorkflowType InspectionWorkflowType { get; } 

        /// <summary>
        /// Creates a new strategy on each call. For ReceptionGradingBatchWeighing the batch's exact
        /// runtime type decides: OwnerBatch gets the owner strategy, ContainerBatch and plain
        /// CommodityBatch get the container strategy, and any other type throws. Inspection types
        /// not listed throw ArgumentOutOfRangeException.
        /// </summary>
        protected IInspectionTypeStrategy InspectionStrategy(CommodityBatch batchUnderInspection)
        {
            IInspectionTypeStrategy strategy = null;
            switch (InspectionType)
            {
                case InspectionType.FieldAcquisitionWeighing_HangingScale:
                    strategy =  new FieldAcquisitionWeighingHangingScaleStrategy();
                    break;
                case InspectionType.HubAcquisitionWeighing_Flatbed:
                    strategy = new HubAcquisitionWeighingFlatbedStrategy();
                    break;
                case InspectionType.HubAcquisitionWeighing_Weighbridge:
                    strategy = new HubAcquisitionWeighingWeighbridgeStrategy();
                    break;
                case InspectionType.HubReceptionWeighing_Flatbed:
                    strategy = new HubReceptionWeighingFlatbedStrategy();
                    break;
                case InspectionType.HubReceptionWeighing_Weighbridge:
                    strategy = new HubReceptionWeighingWeighbridgeStrategy();
                    break;
                case InspectionType.ReceptionGradingBatchWeighing:
                   if (batchUnderInspection.GetType() == typeof (OwnerBatch))
                       strategy = new BatchWeighingWithOwnerBatchStrategy();
                   else if (batchUnderInspection.GetType() == typeof(CommodityBatch))
                       strategy = new BatchWeighingWithContainerBatchStrategy();
                   else if(batchUnderInspection.GetType() == typeof(ContainerBatch))
                       strategy = new BatchWeighingWithContainerBatchStrategy();
                   else
                       throw new ArgumentOutOfRangeException("Unable to determine inspection type");
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Unable to determine inspection type");

            }
            return strategy;
        }
    }
}

/*
 * Chooses the CommodityBatchLineItem subtype for a JSON object from its CommodityBatchType string;
 * only Container and Owner line items are recognised.
 */
using System;
using Solnoto.Core.DomainCommands.Serialization;
using Newtonsoft.Json.Linq;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches
{
    public class JsonBatchLineItemConverter : JsonCreationConverter<CommodityBatchLineItem>
    {
        protected override CommodityBatchLineItem Create(Type objectType, JObject jObject)
        {
            var commodityBatchType = jObject.Value<string>("CommodityBatchType");
            var parseType = (CommodityBatchType) Enum.Parse(typeof (CommodityBatchType), commodityBatchType);

            CommodityBatchLineItem ret = null;

            switch (parseType)
            {
                case CommodityBatchType.Container:
                    ret = new ContainerBatchLineItem();
                    break;
                case CommodityBatchType.Owner:
                    ret = new OwnerBatchLineItem();
                    break;
            }
            // Any other parsed type, including Batched, Inventory and FieldAcquisition, returns
            // null, while an unknown name makes Enum.Parse throw.
            return ret;

        }
    }
}

/*
 * Picks the concrete CommodityBatch subtype to create while reading JSON, based on the
 * CommodityBatchType string stored in the object.
 */
using System;
using Solnoto.Core.DomainCommands.Serialization;
using Newtonsoft.Json.Linq;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches
{
    public class JsonBatchConverter : JsonCreationConverter<CommodityBatch>
    {
        protected override CommodityBatch Create(Type objectType, JObject jObject)
        {
            var commodityBatchType = jObject.Value<string>("CommodityBatchType");
            // Enum.Parse is case-sensitive here and throws if the field is missing or names no
            // enum member; a numeric string is also accepted.
            var parseType = (CommodityBatchType) Enum.Parse(typeof (CommodityBatchType), commodityBatchType);

            CommodityBatch ret = null;

            switch (parseType)
            {
                case CommodityBatchType.Batched:
                    ret = new BatchedBatch();
                    break;
                case CommodityBatchType.Container:
                    ret = new ContainerBatch();
                    break;
                case CommodityBatchType.Owner:
                    ret = new OwnerBatch();
                    break;
                case CommodityBatchType.FieldAcquisition:
                    ret = new FieldAcquisitionBatch();
                    break;
                case CommodityBatchType.Inventory:
                    ret = new InventoryBatch();
                    break;
              
            }
            // Any parsed type the switch does not list, such as None, leaves ret null.
            return ret;

        }
    }
}

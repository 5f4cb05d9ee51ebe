/*
 * Holds a container type as a flat row and converts it to and from the domain ContainerType. The
 * tare weight is split into a unit-of-measure column and a numeric value column. The list of
 * container usages is kept as one JSON text column: Json.NET serializes it when converting from
 * the domain and deserializes it when converting back.
 */
using System.Collections.Generic;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Newtonsoft.Json;

namespace Garrafen.Core.MasterData.Entities
{
    public class MobileContainerType: MobileEntity
    {
        public string Name { get; set; }
        public CommodityUnitOfMeasureType UnitOfMeasure { get; set; }
        public decimal Value { get; set; }
        public string ContainerUsages { get; set; }

        public static implicit operator ContainerType(MobileContainerType mobileContainerType)
        {
            // Tare weight is rebuilt from the two columns. A null usages list that was saved
            // earlier is stored as the JSON text null and comes back as a null list.
            var result = new ContainerType()
            {
                Id = mobileContainerType.Id,
                Name = mobileContainerType.Name,
                TareWeight = new CommodityUnitOfMeasure(mobileContainerType.UnitOfMeasure, mobileContainerType.Value),
                ContainerUsages = JsonConvert.DeserializeObject<List<ContainerUsage>>(mobileContainerType.ContainerUsages),
                _DateCreated = mobileContainerType.DateCreated,
                _DateLastUpdated = mobileContainerType.DateLastUpdated,
                _Status = mobileContainerType.Status
            };
            return result;
        }

        public static implicit operator MobileContainerType(ContainerType containerType)
        {
            // ContainerType.TareWeight must be non-null here, or reading its unit throws.
            var result = new MobileContainerType()
            {
                Id = containerType.Id,
                ContainerUsages = JsonConvert.SerializeObject(containerType.ContainerUsages),
                Name = containerType.Name,
                UnitOfMeasure = containerType.TareWeight.UnitOfMeasure,
                Value = containerType.TareWeight.Value,
                DateCreated = containerType._DateCreated,
                DateLastUpdated = containerType._DateLastUpdated,
                Status = containerType._Status
            };
            return result;
        }
    }
}

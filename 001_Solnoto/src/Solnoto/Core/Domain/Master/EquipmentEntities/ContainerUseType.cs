/*
 * Container use kinds; each named member carries a Description attribute with a readable label,
 * but Unknown (0) has none.
 */
using System.ComponentModel;

namespace Solnoto.Core.Domain.Master.EquipmentEntities
{
    public enum ContainerUseType
    {
        Unknown = 0,
        [Description("Weighing container")]
        WeighingContainer = 1,
        [Description("Storage container")]
        StorageContainer = 2,
        [Description("Shipping container")]
        ShippingContainer = 3

    }
}

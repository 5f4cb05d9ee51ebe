/*
 * Units start with None at 1, so the default value 0 names nothing.
 */
namespace Solnoto.Core.Domain.InventoryEntities
{
    public enum CommodityUnitOfMeasureType
    {
        None = 1,
        Unit = 2,
        Kilos = 3,
        Tonnes = 4,
        Litres = 5

    }
}

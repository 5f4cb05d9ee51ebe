/*
 * Builds a quantity by calling the constructor directly, with no checks or rounding on value.
 */
namespace Solnoto.Core.Domain.InventoryEntities
{
    public static class UnitOfMeasureFactory
    {
        public static CommodityUnitOfMeasure Instantiate(CommodityUnitOfMeasureType unitOfMeasure, decimal value)
        {
            return new CommodityUnitOfMeasure(unitOfMeasure, value);
        }
    }
}

/*
 * Owner kinds have values 0, 2 and 4, and None is the default.
 */
namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    public enum ContactOwnerType
    {
        None = 0,
        User = 2,
        CommoditySupplier = 4
    }
}

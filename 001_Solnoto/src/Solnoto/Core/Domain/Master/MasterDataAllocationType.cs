/*
 * Unknown (0) is the default, and value 2 has no member.
 */
namespace Solnoto.Core.Domain.Master
{
    public enum MasterDataAllocationType
    {
        Unknown = 0,
        RouteCostCentreAllocation = 1,
        RouteCentreAllocation = 3,
        CommodityProducerCentreAllocation = 4
    
    }
}

/*
 * User kinds with explicit values that have gaps: None is 0, Driver is 10 and Supplier is 14.
 */
namespace Solnoto.Core.Domain.Master.UserEntities
{
    public enum UserType
    {
        None = 0,
        WarehouseManager = 1,
        Clerk = 3,
        PurchasingClerk=8,
        HubManager = 9,
        Driver=10,
        AgriHQAdmin=12,
        Supplier = 14
    }
}

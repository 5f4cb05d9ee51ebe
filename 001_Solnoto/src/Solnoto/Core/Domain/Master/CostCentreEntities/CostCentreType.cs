/*
 * Cost centre kinds with explicit values that have gaps: None is 0, and 2, 4, 6, 7 and 9 are
 * unused.
 */
namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    public enum CostCentreType
    {
        None = 0,
        Producer = 1,
        Transporter = 3,
        Outlet = 5,
        Hub = 8,
        PurchasingClerk = 10,
        Store = 11,
        Stack = 12,
        HubPreInspection = 13,
        HubAcceptedGrade = 14,
        HubRejectedGrade = 15,
        HubPurchasingStore = 16
    }
}

/*
 * Report kinds numbered from 1, so the default value 0 matches no member.
 */
namespace Solnoto.Mobile.Core.Reports
{
    public enum ReportType
    {
        PurchaseReport = 1,
        DispatchReport = 2,
        CloseOfDayPurchaseReport = 3,
        CloseOfDayDispatchReport = 4      

    }
}

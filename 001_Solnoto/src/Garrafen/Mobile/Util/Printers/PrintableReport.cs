/*
 * Report kinds numbered implicitly from 0 to 5 by declaration order, so CloseOfDaydispatch is 5.
 */
namespace Garrafen.Mobile.Util.Printers
{
    public enum PrintableReport
    {
        AcquisitionReport,
        DispatchReport,
        LoadVehicle,
        UnloadVehicle,
        CloseOfDayPurchase,        
        CloseOfDaydispatch
    }
}

/*
 * One container row of a load report; gross minus net gives that container's tare.
 */
namespace Garrafen.Core.Reports.LoadVehicleReports
{
    public class VehicleLineItem
    {
        public string Containernumber { get; set; }
        public string FarmerName { get; set; }
        public decimal NetWeight { get; set; }
        public decimal GrossWeight { get; set; }
    }
}

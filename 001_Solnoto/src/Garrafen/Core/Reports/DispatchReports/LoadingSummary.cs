using System;
using Newtonsoft.Json;

namespace Garrafen.Core.Reports.DispatchReports
{
    /// <summary>
    /// One container loaded onto a vehicle from a centre, with its weights and transport details.
    /// </summary>
    public class LoadingSummary
    {
        public Guid Id { get; set; }
        public Guid RouteId { get; set; }
        public string RouteName { get; set; }
        public string CenterName { get; set; }
        public Guid CentreId { get; set; }
        public string ContainerNo { get; set; }
        public decimal Totalweight { get; set; }
        /// <summary>
        /// Totalweight is the container's net weight (the delivery report adds the tare back the
        /// same way), so NetWeight is Totalweight.
        /// </summary>
        public decimal Gross { get { return Totalweight + Tare; } }
        public decimal Tare { get; set; }

        public decimal NetWeight { get { return Gross - Tare; } }
        public DateTime TimeStamp { get; set; }
        public string PurchasingClerk { get; set; }
        public string TransporterRegistrationNumber { get; set; }
        public bool IsTittle { get; set; }
        public Guid TransporterId { get; set; }
        public string CompanyName { get; set; }
        public string TransactionNumber { get; set; }


    }
}

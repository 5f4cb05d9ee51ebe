using System;

namespace Solnoto.Core.Utility
{
    /// <summary>
    /// A farmer's delivered and rejected weight so far, as the back end sends it to the handhelds.
    /// </summary>
    public class FarmerCummulative
    {
        public Guid SuplierId { get; set; }

        public decimal DeliveredWeight { get; set; }

        public decimal RejectedWeight { get; set; }

        public DateTime DeliveryDate { get; set; }

        public DateTime LastSyncDate { get; set; }
    }
}

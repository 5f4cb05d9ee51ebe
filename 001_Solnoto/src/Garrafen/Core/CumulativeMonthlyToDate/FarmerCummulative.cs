/*
 * Holds a farmer's delivered and rejected weights for local SQLite storage. Implicit operators
 * convert it to and from Solnoto.Core.Utility.FarmerCummulative, so either type can be assigned
 * where the other is expected.
 */
using System;
using SQLite.Net.Attributes;

namespace Garrafen.Core.CumulativeMonthlyToDate
{
    public class FarmerCummulative
    {
        /// <summary>
        /// FarmerId is stored in a column named Id and is the table key, which gives one row per
        /// farmer.
        /// </summary>
        [PrimaryKey, Column("Id")]
        public Guid FarmerId { get; set; }
        public DateTime LastSyncDate { get; set; }
        public DateTime DeliveryDate { get; set; }
        public decimal RejectedWeight { get; set; }
        public decimal DeliveredWeight { get; set; }

        /// <summary>
        /// For example, 250 delivered and 12 rejected give 238.
        /// </summary>
        public decimal NetWeight
        {
            get { return DeliveredWeight - RejectedWeight; }
        }

        /// <summary>
        /// FarmerId maps to SuplierId, and LastSyncDate on the result is filled from DeliveryDate.
        /// </summary>
        public static implicit operator Solnoto.Core.Utility.FarmerCummulative (FarmerCummulative mobileFarmer)
        {
            return new Solnoto.Core.Utility.FarmerCummulative
            {
                DeliveredWeight = mobileFarmer.DeliveredWeight,
                RejectedWeight = mobileFarmer.RejectedWeight,
                SuplierId = mobileFarmer.FarmerId,
                DeliveryDate=mobileFarmer.DeliveryDate,
                LastSyncDate = mobileFarmer.DeliveryDate
            };
        }

        public static implicit operator FarmerCummulative(Solnoto.Core.Utility.FarmerCummulative mobileFarmer)
        {
            return new FarmerCummulative
            {
                DeliveredWeight = mobileFarmer.DeliveredWeight,
                RejectedWeight = mobileFarmer.RejectedWeight,
                FarmerId = mobileFarmer.SuplierId,
                DeliveryDate = mobileFarmer.DeliveryDate,
                LastSyncDate = mobileFarmer.DeliveryDate
            };
        }
    }
}

/*
 * Storable record of one unloading from a vehicle, keyed by Id, with its commodity, grade, weight,
 * transfer type and sale flag.
 */
using System;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using SQLite.Net.Attributes;

namespace Garrafen.Core.LoadVehicle
{
    public class UnloadingSummary
    {
        [PrimaryKey]
        public Guid Id { get; set; }
        public Guid VehicleId { get; set; }
        public string Comment { get; set; }
        public string DocRef { get; set; }
        public string CommodityName { get; set; }
        public VehicleUnloadingTransferType TransferType { get; set; }
        /// <summary>
        /// Parsed from Comment using the current culture. Text that does not parse, such as "n/a",
        /// or a null Comment gives 0, while "12.5" gives 12.5.
        /// </summary>
        public decimal Price
        {
            get
            {
                decimal output;

                decimal.TryParse(Comment, out output);

                return output;
            }
        }
        public bool IsForSale { get; set; }
        public string CommodityGrade { get; set; }
        public Guid CommodityGradeId { get; set; }
        public decimal UnloadedWeight { get; set; }


    }

}

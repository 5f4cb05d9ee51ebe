/*
 * Lists active transporters from MobileTransporter via the SQL below, mapping each row's Id, name
 * and registration into this class.
 */
using System;
using System.Linq;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;

namespace Garrafen.Core.VehicleLoadingUnloading
{
    public class TransPorterDetails
    {
        public Guid TransporterId { get; set; }
        public string Name { get; set; }
        public string VehicleRegistrationNo { get; set; }

        public static string GetActiveTransporters
        {
            get
            {
                // Status=1 selects the active rows; ordering is by TransporterId.
                return "Select Id as TransporterId, Name, VehicleRegistrationNo  from MobileTransporter Where Status=1 Order By 1";
            }
        }

    }
}

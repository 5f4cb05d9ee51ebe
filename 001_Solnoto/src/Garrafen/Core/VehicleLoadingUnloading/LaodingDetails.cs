/*
 * Holds the summary of a loaded vehicle and the SQL that lists such vehicles from
 * MobileVehicleLoadingDocument. The query fills TransporterId, LoadedCommodityId,
 * LoadedCommodityGradeId and RouteId through column aliases.
 */
using System;
using Newtonsoft.Json;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Garrafen.Core.Storage;


namespace Garrafen.Core.VehicleLoadingUnloading
{
    public class LaodingDetails
    {
        public Guid TransporterId{ get; set; }
        public Guid LoadedCommodityId{ get; set; }
        public Guid LoadedCommodityGradeId { get; set; }
        public DateTime HarvestDate { get; set; }
        public Guid RouteId { get; set; }
        public string DriverName { get; set; }



        public static string GetLoadedVehicleDetails
        {
            get
            {
                // Only documents with MobileVehicleLoadingDocumentStatus 1 are read, and ORDER BY
                // 1 sorts on the first selected column, the transporter id.
                return @"SELECT TransporterId as TransporterId, CommodityId  AS  LoadedCommodityId,
                            CommodityGardeId as LoadedCommodityGradeId ,
                            RouteId
                       FROM
                            MobileVehicleLoadingDocument
                       WHERE
                            MobileVehicleLoadingDocument.MobileVehicleLoadingDocumentStatus=1
                       ORDER BY
                          1";
            }
        }
    }
}

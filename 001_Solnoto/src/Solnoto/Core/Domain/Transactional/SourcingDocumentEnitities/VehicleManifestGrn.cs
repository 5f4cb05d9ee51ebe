/*
 * Holds vehicle-level receipt figures for a vehicle manifest: the transporter's registration,
 * supplier type and name, the vehicle's loaded and unloaded weights, the commodity's net weight
 * and a description, with a static GenerateGrn factory that takes the manifest.
 */
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Utility;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities
{
    public class VehicleManifestGRN
    {
        public string TransporterRegNumber { get; set; }
        public string AcquisitionDetailsSupplierType { get; set; }
        public string AcquisitionDetailsSupplierName { get; set; }
        public decimal VehicleLoadedWeight { get; set; }
        public decimal VehicleUnloadedWeight { get; set; }
        public decimal CommodityNetWeight { get; set; }
        public string CommodityDescription { get; set; }

        public static VehicleManifestGRN GenerateGrn(
            VManifest.VehicleManifest vehicleManifest)
        {
            var vehicleManifestGRN = new VehicleManifestGRN();

            return vehicleManifestGRN;


        }
    }
}

/*
 * Records unloading details on a vehicle manifest. These are the transporter, the commodity grade,
 * the unloaded weight as a CommodityUnitOfMeasure, and a reference to the vehicle unloading
 * document.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest
{
    public class AddVehicleManifestIIVehicleUnLoadingDetailsCommand : Command
    {
        public TransporterRef Transporter { get; set; }
        public CommodityGradeRef Grade { get; set; }
        public CommodityUnitOfMeasure UnloadedWeight { get; set; }
        public DocumentRef VehicleUnLoadingDocument { get; set; }

        public override CommandType CommandType
        {
            get { return CommandType.AddVehicleManifestIIVehicleUnLoadingDetails; }
        }
    }
}

/*
 * Adds a vehicle loading batch to a vehicle manifest. It carries the BatchedBatch itself plus a
 * reference to the vehicle loading document it belongs to.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleManifest
{
    public class AddVehicleManifestIIVehicleLoadingBatchCommand : Command
    {
        public BatchedBatch VehicleLoadingBatch { get; set; }
        public DocumentRef VehicleLoadingDocument { get; set; }
        public override CommandType CommandType
        {
            get { return CommandType.AddVehicleManifestIIVehicleLoadingBatch; }
        }
    }
}

/*
 * Requests creation of a vehicle unloading document. It names the acquisition cost centre, the
 * transporter and a VehicleUnloadingTransferType that selects the kind of transfer.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleUnloadingCommands
{
    public class CreateVehicleUnloadingDocumentCommand : CreateCommand
    {
        public CostCentreRef AcquisitionCostCentre { get; set; }
        public TransporterRef TransporterRef { get; set; }
        /// <summary>
        /// The property shares its name with its type, so inside this class the bare name
        /// VehicleUnloadingTransferType can refer to either.
        /// </summary>
        public VehicleUnloadingTransferType VehicleUnloadingTransferType { get; set; }

        public override CommandType CommandType
        {
            get { return CommandType.CreateVehicleUnloadingDocument; }
        }
    }
}

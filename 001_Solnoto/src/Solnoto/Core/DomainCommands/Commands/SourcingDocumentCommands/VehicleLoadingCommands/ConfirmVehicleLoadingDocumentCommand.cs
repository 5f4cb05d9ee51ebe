/*
 * Signals confirmation of a vehicle loading document. It has no fields and reports
 * CommandType.ConfirmVehicleLoading.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.VehicleLoadingCommands
{
    public class ConfirmVehicleLoadingDocumentCommand : Command
    {
        

        public override CommandType CommandType
        {
            get { return CommandType.ConfirmVehicleLoading; }
        }
    }
}

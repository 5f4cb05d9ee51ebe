/*
 * Signals confirmation of a hub acquisition document. It holds no fields of its own and reports
 * CommandType.ConfirmHubAcquisitionDocument.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands
{
    public class ConfirmHubAcquisitionDocumentCommand : Command
    {
        public override CommandType CommandType
        {
            get { return CommandType.ConfirmHubAcquisitionDocument; }
        }
    }
}

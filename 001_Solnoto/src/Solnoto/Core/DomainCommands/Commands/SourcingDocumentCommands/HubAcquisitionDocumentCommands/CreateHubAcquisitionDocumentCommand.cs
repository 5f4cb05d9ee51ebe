/*
 * Requests creation of a hub acquisition document. On top of CreateCommand's fields, it carries
 * the acquisition details, the receiving hub as a cost-centre reference and the transporter.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.HubAcquisitionDocumentCommands
{
    public class CreateHubAcquisitionDocumentCommand : CreateCommand
    {
        public override CommandType CommandType
        {
            get { return CommandType.CreateHubAcquisitionDocument; }
        }

        public AcquisitionDetails AcquisitionDetails { get; set; }
        /// <summary>
        /// This is the hub where the acquisition is recorded, typed as a CostCentreRef.
        /// </summary>
        public CostCentreRef AcquisitionHub { get; set; }
        public TransporterRef Transporter { get; set; }
    }
}

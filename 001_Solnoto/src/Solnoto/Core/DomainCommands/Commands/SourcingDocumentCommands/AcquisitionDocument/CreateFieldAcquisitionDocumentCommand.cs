/*
 * Declares a creation command for a field acquisition document. On top of whatever CreateCommand
 * supplies, it carries the acquisition details, a route, a centre and a cost-centre reference.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument
{
    public class CreateFieldAcquisitionDocumentCommand : CreateCommand
    {
        public override CommandType CommandType
        {
            get { return CommandType.CreateFieldAcquisitionDocument; }
        }

        public AcquisitionDetails AcquisitionDetails { get; set; }
        public RouteRef RouteRef { get; set; }
        public CentreRef CentreRef { get; set; }
        /// <summary>
        /// This is typed as a cost-centre reference, separate from the CentreRef above.
        /// </summary>
        public CostCentreRef AcquisitionCostCentre { get; set; }
    }
}

/*
 * Records a grading outcome as a status flag plus the commodity grade assigned.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading
{
    public class ReceptionGrading_Grade_Command : Command
    {
        /// <summary>
        /// A bool defaults to false, so a command built without assigning this carries a false
        /// status.
        /// </summary>
        public bool GradingStatus { get; set; }
        public CommodityGradeRef Grade { get; set; }

        public override CommandType CommandType
        {
            get
            {
                return CommandType.ReceptionGrading_Grade;
            }
        }
       
    }
}

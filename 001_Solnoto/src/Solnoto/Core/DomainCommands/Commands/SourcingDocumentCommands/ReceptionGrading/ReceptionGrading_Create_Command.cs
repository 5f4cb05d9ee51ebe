/*
 * Requests creation of a reception grading document, linked to the reception document it starts
 * from and to the commodity batch to inspect.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.ReceptionGrading
{
    public class ReceptionGrading_Create_Command : CreateCommand
    {
    
        public DocumentRef OriginatingReceptionDocument { get; set; }
        /// <summary>
        /// This is the batch under inspection, typed as a CommodityBatch.
        /// </summary>
        public CommodityBatch InspectionBatch { get; set; }        

        public override CommandType CommandType
        {
            get
            {
                return CommandType.ReceptionGrading_Create;
            }
        }

    }
}

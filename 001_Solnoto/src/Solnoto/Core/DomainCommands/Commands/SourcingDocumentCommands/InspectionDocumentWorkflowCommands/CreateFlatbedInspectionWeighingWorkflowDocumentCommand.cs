/*
 * Requests creation of a flatbed inspection weighing workflow document. It names a parent
 * document, an inspection type, the commodity batch submitted for inspection and acquisition
 * details. Its CommandType shares the FBINSP_ prefix with the add-line-item and confirm flatbed
 * commands in this namespace.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.InspectionDocumentWorkflowCommands
{
    public class CreateFlatbedInspectionWeighingWorkflowDocumentCommand : CreateCommand
    {
        /// <summary>
        /// This is a reference to the document under which the workflow document is created.
        /// </summary>
        public DocumentRef ParentDocument { get; set; }
        public InspectionType InspectionType { get; set; }
        public CommodityBatch BatchSubmittedForInspection { get; set; }
        public AcquisitionDetails AcquisitionDetails { get; set; }
        public override CommandType CommandType
        {
            get
            {
                return CommandType.FBINSP_CreateFlatbedInspectionWeighingWorkflow;
            }
        }
    }
}

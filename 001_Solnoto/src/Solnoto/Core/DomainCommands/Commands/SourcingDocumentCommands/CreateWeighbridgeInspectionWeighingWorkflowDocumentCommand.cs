/*
 * Creates a weighbridge inspection weighing workflow document, adding to the CreateCommand issue
 * details a transporter, a parent document, the batch submitted, the inspection type and
 * acquisition details. JsonCommandConverter recreates it from the WBINSP create CommandType.
 */
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Commands;
using Solnoto.Core.Utility;
using Newtonsoft.Json;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands
{
    public class CreateWeighbridgeInspectionWeighingWorkflowDocumentCommand : CreateCommand
    {
        /// <summary>
        /// Fully qualified because two cost centre namespaces are imported and the name is taken
        /// from Solnoto.Core.Core.
        /// </summary>
        public Solnoto.Core.Core.Domain.Master.CostCentreEntities.TransporterRef Transporter { get; set; }
        public DocumentRef ParentDocument { get; set; }
        public CommodityBatch BatchSubmittedForInspection { get; set; }
        public InspectionType InspectionType { get; set; }
        public AcquisitionDetails AcquisitionDetails { get; set; }
        /// <summary>
        /// Fixed value that JsonCommandConverter matches to choose this class.
        /// </summary>
        public override Solnoto.Core.Commands.CommandType CommandType
        {
            get
            {
                return Solnoto.Core.Commands.CommandType.WBINSP_CreateWeighbridgeInspectionWeighingWorkflowDocument;
            }
        }
    }
}

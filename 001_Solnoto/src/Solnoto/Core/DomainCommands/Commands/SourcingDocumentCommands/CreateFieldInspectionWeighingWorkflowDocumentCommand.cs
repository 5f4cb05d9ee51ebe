/*
 * Creates a field inspection weighing workflow document, naming its weighing container, its parent
 * document, the batch submitted for inspection and the inspection type. Through CreateCommand it
 * also carries the document issue details, and JsonCommandConverter rebuilds it from the FINSP
 * create CommandType.
 */
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Utility;
using Newtonsoft.Json;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands
{
    public class CreateFieldInspectionWeighingWorkflowDocumentCommand : CreateCommand
    {
        public override Solnoto.Core.Commands.CommandType CommandType
        {
            get
            {
                // Must stay the same value the converter's FINSP create case matches, or the JSON
                // would be rebuilt as another class.
                return Solnoto.Core.Commands.CommandType.FINSP_CreateCommododityFieldInspectionWeighing;
            }
        }

        /// <summary>
        /// The container is given once at creation; line items added later carry their own
        /// ShippingContainerInfo.
        /// </summary>
        public ContainerInfo WeighingContainer { get; set; }
        public DocumentRef ParentDocument { get; set; }
        public CommodityBatch BatchSubmittedForInspection { get; set; }
        public InspectionType InspectionType { get; set; }
    }
}

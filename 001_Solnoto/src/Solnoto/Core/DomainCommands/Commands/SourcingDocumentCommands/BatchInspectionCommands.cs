/*
 * Defines the three batch inspection weighing commands: one creates the workflow, one adds a
 * container with its net weight, and one confirms. Each returns its own BINSP_ CommandType
 * constant, and JsonCommandConverter has a case for each of the three, so the JSON can be turned
 * back into the right class.
 */
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Utility;
using Newtonsoft.Json;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands
{
    /// <summary>
    /// Extends CreateCommand, so besides these fields it also carries the document date, issuer
    /// cost centre, route, user and reference.
    /// </summary>
    public class CreateBatchInspectionWeighingWorkflowCommand : CreateCommand
    {
        public override Solnoto.Core.Commands.CommandType CommandType
        {
            get
            {
                return Solnoto.Core.Commands.CommandType.BINSP_CreateBatchInspectionWeighingWorkflow;
            }
        }

        public DocumentRef ParentDocument { get; set; }
        public WeighScaleRef WeighingScale { get; set; }
        public InspectionType InspectionType { get; set; }
        /// <summary>
        /// The whole CommodityBatch object travels in the command, not a reference to it.
        /// </summary>
        public CommodityBatch BatchSubmittedForInspection { get; set; }
    }

    /// <summary>
    /// Carries one container and its net weight; it holds no document fields of its own beyond what
    /// Command provides.
    /// </summary>
    public class AddBatchInspectionWeighingWorkflowContainerCommand : Command
    {
        public override Solnoto.Core.Commands.CommandType CommandType
        {
            get
            {
                return Solnoto.Core.Commands.CommandType.BINSP_AddBatchInspectionWeighingWorkflowContainer;
            }
        }

        public ContainerInfo ContainerInfo { get; set; }
        public CommodityUnitOfMeasure NetWeight { get; set; }
    }

    /// <summary>
    /// Has no payload beyond the base Command fields; ApplyToDocument names the document it applies
    /// to.
    /// </summary>
    public class ConfirmBatchInspectionWeighingWorkflowCommand : Command
    {
        public override Solnoto.Core.Commands.CommandType CommandType
        {
            get
            {
                return Solnoto.Core.Commands.CommandType.BINSP_ConfirmBatchInspectionWeighinWorkflow;
            }
        }
    }
}

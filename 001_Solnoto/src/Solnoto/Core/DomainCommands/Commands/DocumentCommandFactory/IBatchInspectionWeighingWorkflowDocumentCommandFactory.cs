/*
 * Contract for the batch inspection weighing workflow. The create command is tied to a parent
 * document, a weigh scale, an inspection type and the submitted batch. Container commands and the
 * confirm command are then built against the resulting BatchInspectionWeighingWorkflowDocument
 * with CommonCommandInfo.
 */
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public interface IBatchInspectionWeighingWorkflowDocumentCommandFactory
    {
        CreateBatchInspectionWeighingWorkflowCommand Create(CommonCommandCreationInfo commonCommandCreationInfo
            , DocumentRef documentRef, WeighScaleRef weighingScale, 
            InspectionType inspectionType, CommodityBatch batchSubmittedForInspection);

        /// <summary>
        /// Each call records one container with its net weight, so a batch spread over several
        /// containers needs one call per container.
        /// </summary>
        AddBatchInspectionWeighingWorkflowContainerCommand AddBatchInspectionWeighingWorkflowContainer(
            BatchInspectionWeighingWorkflowDocument document
            , CommonCommandInfo commandInfo, ContainerInfo containerInfo
            , CommodityUnitOfMeasure netWeight);

        /// <summary>
        /// Confirm takes only the document and the command info, with no further weights.
        /// </summary>
        ConfirmBatchInspectionWeighingWorkflowCommand Confirm(BatchInspectionWeighingWorkflowDocument document, CommonCommandInfo commandInfo);
    }
}

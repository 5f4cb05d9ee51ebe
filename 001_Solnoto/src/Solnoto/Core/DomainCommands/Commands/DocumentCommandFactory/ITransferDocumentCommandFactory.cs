/*
 * Contract for commodity transfer commands. Create works from creation info alone,
 * AddCommodityTransferDocumentDetails works on an existing document, and Confirm follows. The
 * details name both a source and a destination store, plus transporter, grade, container, owner
 * and transfer weight.
 */
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;
using Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.CommodityMovementCommands;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory
{
    public interface ITransferDocumentCommandFactory
    {
        CreateCommodityTransferDocumentCommand Create(CommonCommandCreationInfo commandCreationInfo);
        /// <summary>
        /// Source and destination stores share the type CostCentreRef, so swapped arguments still
        /// compile; keep their order.
        /// </summary>
        AddCommodityTransferDocumentDetails AddCommodityTransferDocumentDetails(CommonCommandInfo commonCommandInfo
            , CommodityTransferDocument originatingDocument, Core.Domain.Master.CostCentreEntities.TransporterRef transporterRef
            , CommodityGradeRef commodityGradeRef, ContainerInfo containerInfo, CostCentreRef sourceStoreRef, 
            CostCentreRef destStoreRef
            , CommodityInventoryOwnership owner, CommodityUnitOfMeasure transferWeight);
        ConfirmCommodityTransfer Confirm(CommonCommandInfo commandInfo, CommodityTransferDocument transferDocument);
    }
}

/*
 * Contract for commodity release commands. Create needs only creation info.
 * AddCommodityReleaseDocumentDetails fills in transporter, grade, container, source store, owner
 * and weight on an existing document, and Confirm closes it. Unlike transfers, only a source store
 * is given.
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
    public interface IReleaseDocumentCommandFactory
    {
        CreateCommodityReleaseDocumentCommand Create(CommonCommandCreationInfo commandCreationInfo);
        AddCommodityReleaseDocumentDetails AddCommodityReleaseDocumentDetails(CommonCommandInfo commonCommandInfo
            , CommodityReleaseDocument commodityReleaseDocument, Core.Domain.Master.CostCentreEntities.TransporterRef transporterRef
            , CommodityGradeRef commodityGradeRef, ContainerInfo containerInfo, CostCentreRef sourceStoreRef, CommodityInventoryOwnership owner, CommodityUnitOfMeasure transferWeight);
        /// <summary>
        /// Command info comes before the document here, the reverse of most other factories in this
        /// namespace.
        /// </summary>
        ConfirmCommodityRelease Confirm(CommonCommandInfo commandInfo, CommodityReleaseDocument commodityReleaseDocument);
    }
}

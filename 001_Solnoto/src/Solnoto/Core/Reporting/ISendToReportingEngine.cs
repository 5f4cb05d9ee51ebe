/*
 * Declares two ways to feed reporting: a whole command, or an inventory adjustment given as one
 * grade's weight for one owner, with the stack, store and hub together.
 */
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.Reporting
{
    public interface ISendToReportingEngine
    {
        void Send(Command command);

        void AdjustInventory(CostCentreRef stack, CostCentreRef store, CostCentreRef hubRef, CommodityGradeRef commodityGradeRef, CommodityInventoryOwnership ownedBy, CommodityUnitOfMeasure weight);
    }
}

/*
 * Satisfies ISendToReportingEngine without doing anything. Send drops each command and
 * AdjustInventory ignores its stack, store, hub, grade, owner and weight, so nothing reaches
 * reporting.
 */
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.Reporting
{
    public class StubbedSendToReportingEngine : ISendToReportingEngine
    {
        public void Send(Command command)
        {
        }

        public void AdjustInventory(CostCentreRef stack, CostCentreRef store, CostCentreRef hubRef, CommodityGradeRef commodityGradeRef, CommodityInventoryOwnership ownedBy, CommodityUnitOfMeasure weight)
        {
        }
    }
}

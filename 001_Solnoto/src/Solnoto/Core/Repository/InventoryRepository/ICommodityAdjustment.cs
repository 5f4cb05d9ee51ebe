/*
 * Declares six balance adjustments: three change the total of a grade at a stack, a store or a
 * hub, and three change the same three levels for one owner only. Each takes the amount as a
 * CommodityUnitOfMeasure and the day from which the adjustment holds.
 */
using System;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.Repository.InventoryRepository
{
    /// <summary>
    /// Adjusts the graded-commodity balances of a stack, store or hub, in total and per owner.
    /// </summary>
    public interface ICommodityAdjustment
    {
        void AdjustGradedCommodityForStack(CostCentreRef stack, CommodityGradeRef grade, CommodityUnitOfMeasure value, DateTime startDayOfValidity);

        void AdjustGradedCommodityForStore(CostCentreRef store, CommodityGradeRef grade, CommodityUnitOfMeasure value, DateTime startDayOfValidity);

        void AdjustGradedCommodityForHub(CostCentreRef hub, CommodityGradeRef grade, CommodityUnitOfMeasure value, DateTime startDayOfValidity);

        /// <summary>
        /// The owner parameter is a CommodityInventoryOwnership of the kind ToCommodityOwner
        /// builds: the producer for a purchase, otherwise the supplying farmer or cooperative.
        /// </summary>
        void AdjustOwnedGradedCommodityForStack(CostCentreRef stack, CommodityGradeRef grade, CommodityInventoryOwnership ownedBy, CommodityUnitOfMeasure value, DateTime startDayOfValidity);

        void AdjustOwnedGradedCommodityForStore(CostCentreRef store, CommodityGradeRef grade, CommodityInventoryOwnership ownedBy, CommodityUnitOfMeasure value, DateTime startDayOfValidity);

        void AdjustOwnedGradedCommodityForHub(CostCentreRef hub, CommodityGradeRef grade, CommodityInventoryOwnership ownedBy, CommodityUnitOfMeasure value, DateTime startDayOfValidity);
    }
}

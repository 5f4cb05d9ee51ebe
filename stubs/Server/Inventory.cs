// Stand-in for the Garrafen back end's inventory data: the journal that Solnoto.Core's
// CommodityInventoryWorkflow posts to and the balances it adjusts, per stack, store and hub, by
// grade alone and by grade and owner, kept in memory as Solnoto.Core's inventory rows.
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Repository.InventoryRepository;

namespace Garrafen.Server
{
    public class Inventory : ICommodityAdjustment, ICommodityInventoryJournalRepository, ICommodityInventoryRepository
    {
        public readonly List<CostCentreCommodityInventoryJournal> Journal = new List<CostCentreCommodityInventoryJournal>();
        public readonly List<CommodityInventory> Balances = new List<CommodityInventory>();

        public void Post(CostCentreCommodityInventoryJournal journal)
        {
            Journal.Add(journal);
        }

        /// <summary>
        /// The balance row of that kind, cost centre, grade and owner (none for the kinds without
        /// one), or null.
        /// </summary>
        public T Balance<T>(CostCentreRef at, CommodityGradeRef grade, CommodityInventoryOwnership owner = null) where T : CommodityInventory
        {
            return Balances.OfType<T>().FirstOrDefault(b => b.StoredAtCostCentreRef.Id == at.Id && b.GradedCommodityRef.Id == grade.Id
                                                            && Equals(OwnerOf(b), owner));
        }

        private static CommodityInventoryOwnership OwnerOf(CommodityInventory balance)
        {
            return (balance as StackCommodityWithOwnershipInventory)?.OwnedBy ?? (balance as StoreCommodityWithOwnershipInventory)?.OwnedBy
                   ?? (balance as HubCommodityWithOwnershipInventory)?.OwnedBy;
        }

        /// <summary>
        /// Adds the value to the row, which is opened at zero from startDayOfValidity when there is none.
        /// </summary>
        private void Adjust<T>(T row, CostCentreRef at, CommodityGradeRef grade, CommodityInventoryOwnership owner,
            CommodityUnitOfMeasure value, DateTime startDayOfValidity) where T : CommodityInventory
        {
            var balance = Balance<T>(at, grade, owner);
            if (balance == null)
            {
                balance = row;
                balance.StoredAtCostCentreRef = at;
                balance.GradedCommodityRef = grade;
                balance.Balance = new CommodityUnitOfMeasure(value.UnitOfMeasure, 0);
                balance.StartDayOfValidity = startDayOfValidity;
                Balances.Add(balance);
            }
            balance.Balance = new CommodityUnitOfMeasure(balance.Balance.UnitOfMeasure, balance.Balance.Value + value.Value);
        }

        public void AdjustGradedCommodityForStack(CostCentreRef stack, CommodityGradeRef grade, CommodityUnitOfMeasure value, DateTime startDayOfValidity)
        {
            Adjust(new StackCommodityInventory { Id = Guid.NewGuid() }, stack, grade, null, value, startDayOfValidity);
        }

        public void AdjustGradedCommodityForStore(CostCentreRef store, CommodityGradeRef grade, CommodityUnitOfMeasure value, DateTime startDayOfValidity)
        {
            Adjust(new StoreCommodityInventory { Id = Guid.NewGuid() }, store, grade, null, value, startDayOfValidity);
        }

        public void AdjustGradedCommodityForHub(CostCentreRef hub, CommodityGradeRef grade, CommodityUnitOfMeasure value, DateTime startDayOfValidity)
        {
            Adjust(new HubCommodityInventory { Id = Guid.NewGuid() }, hub, grade, null, value, startDayOfValidity);
        }

        public void AdjustOwnedGradedCommodityForStack(CostCentreRef stack, CommodityGradeRef grade, CommodityInventoryOwnership ownedBy, CommodityUnitOfMeasure value, DateTime startDayOfValidity)
        {
            Adjust(new StackCommodityWithOwnershipInventory { Id = Guid.NewGuid(), OwnedBy = ownedBy }, stack, grade, ownedBy, value, startDayOfValidity);
        }

        public void AdjustOwnedGradedCommodityForStore(CostCentreRef store, CommodityGradeRef grade, CommodityInventoryOwnership ownedBy, CommodityUnitOfMeasure value, DateTime startDayOfValidity)
        {
            Adjust(new StoreCommodityWithOwnershipInventory { Id = Guid.NewGuid(), OwnedBy = ownedBy }, store, grade, ownedBy, value, startDayOfValidity);
        }

        public void AdjustOwnedGradedCommodityForHub(CostCentreRef hub, CommodityGradeRef grade, CommodityInventoryOwnership ownedBy, CommodityUnitOfMeasure value, DateTime startDayOfValidity)
        {
            Adjust(new HubCommodityWithOwnershipInventory { Id = Guid.NewGuid(), OwnedBy = ownedBy }, hub, grade, ownedBy, value, startDayOfValidity);
        }

        public StackCommodityWithOwnershipInventory GetOwnedGradedCommodityForStack(CostCentreRef stack, CommodityGradeRef grade, CommodityInventoryOwnership owner)
        {
            return Balance<StackCommodityWithOwnershipInventory>(stack, grade, owner);
        }
    }
}

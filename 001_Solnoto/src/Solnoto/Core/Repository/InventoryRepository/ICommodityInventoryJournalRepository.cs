/*
 * Declares posting of a single cost-centre commodity inventory journal.
 */
using Solnoto.Core.Domain.InventoryEntities;

namespace Solnoto.Core.Repository.InventoryRepository
{
    public interface ICommodityInventoryJournalRepository
    {
        void Post(CostCentreCommodityInventoryJournal journal);
    }
}

using System;

namespace Solnoto.Core.Domain.InventoryEntities
{
    /// <summary>
    /// What posting an inventory journal gives back: the journal's id.
    /// </summary>
    public class InventoryJournalResult
    {
        public Guid Id { get; set; }
    }
}

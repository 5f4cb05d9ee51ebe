/*
 * Base for each locally stored master-data row: a Guid key that SQLite.Net maps to the Id column,
 * plus status and timestamps.
 */
using System;
using Solnoto.Core.Domain.Master;
using SQLite.Net.Attributes;

namespace Garrafen.Core.MasterData
{
    public abstract class MobileEntity
    {
        [PrimaryKey, Column("Id")]
        public Guid Id { get; set; }
        public EntityStatus Status { get; set; }
        public DateTime DateLastUpdated { get; set; }
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Sets Status to whatever value is passed.
        /// </summary>
        internal void _SetStatus(EntityStatus inactive)
        {
            Status = inactive;
        }

        public MobileEntity() { }
        public MobileEntity(Guid id) { Id = id; }
    }
}

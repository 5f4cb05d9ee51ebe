using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData;
using Solnoto.Core.Domain.Master;
using SQLiteNetExtensions.Extensions;

namespace Garrafen.Core.Storage
{
    /// <summary>
    /// Keeps one kind of entity in its table, by id. Deactivated and deleted rows stay in the table
    /// and are left out of reads unless asked for.
    /// </summary>
    public abstract class MobileBaseRepository<T> where T : MobileEntity
    {
        private readonly Database _database;

        protected MobileBaseRepository(Database database)
        {
            _database = database;
        }

        public Guid Save(T entity, bool? isSync = null)
        {
            _database.InsertOrReplace(entity);
            return entity.Id;
        }

        public void SetInactive(T entity)
        {
            entity._SetStatus(EntityStatus.Inactive);
            Save(entity);
        }

        public void SetActive(T entity)
        {
            entity._SetStatus(EntityStatus.Active);
            Save(entity);
        }

        public void SetAsDeleted(T entity)
        {
            entity._SetStatus(EntityStatus.Deleted);
            Save(entity);
        }

        public T GetById(Guid id, bool includeDeactivated = false)
        {
            var entity = _database.Find<T>(id);
            return entity != null && (includeDeactivated || IsCurrent(entity)) ? entity : null;
        }

        /// <summary>
        /// Each row comes with its related rows, which the reports read (an entry's centre,
        /// farmer and route).
        /// </summary>
        public IEnumerable<T> GetAll(bool includeDeactivated = false)
        {
            return _database.GetAllWithChildren<T>().Where(e => includeDeactivated || IsCurrent(e)).ToList();
        }

        public IEnumerable<T> GetItemUpdated(DateTime dateTime)
        {
            return _database.Table<T>().Where(e => e.DateLastUpdated > dateTime).ToList();
        }

        private static bool IsCurrent(T entity)
        {
            return entity.Status != EntityStatus.Inactive && entity.Status != EntityStatus.Deleted;
        }
    }
}

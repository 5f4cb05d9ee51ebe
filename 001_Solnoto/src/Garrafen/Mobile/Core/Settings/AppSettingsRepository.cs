/*
 * Stores and reads app settings rows in the local database and exposes them through
 * ISettingsRepository as AppSettings. Writes and state changes cast the incoming AppSettings to
 * MobileAppSettings and defer to MobileBaseRepository. Key lookups and listing query the
 * MobileAppSettings table directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData;
using Garrafen.Core.Storage;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Repository.Master.SettingsRepositories;
using Solnoto.Core.Utility.Validation;

namespace Garrafen.Mobile.Core.Settings
{
    public class AppSettingsRepository :  MobileBaseRepository<MobileAppSettings>, ISettingsRepository
    {
        private readonly Database Database;

        public AppSettingsRepository(Database database) : base(database)
        {
            Database = database;
        }

        /// <summary>
        /// Several rows may share a key. Ordering by DateLastUpdated descending makes
        /// FirstOrDefault return the most recently updated row, or null when none match. The enum
        /// key is bound as its integer value.
        /// </summary>
        public AppSettings GetByKey(SettingsKeys key)
        {
            var result = Database.Query<MobileAppSettings>(@" select * from MobileAppSettings 
 where  Key=? Order by  DateLastUpdated desc", (int) key).FirstOrDefault();

            if (result == null)
                return null;
            return result;
        }

        public ValidationResultInfo Validate(AppSettings itemToValidate)
        {
            throw new NotImplementedException();
        }

        public Guid Save(AppSettings entity, bool? isSync = null)
        {
           // The explicit cast throws InvalidCastException unless the entity is actually a
           // MobileAppSettings. The same holds for SetInactive, SetActive and SetAsDeleted.
           var dataentity = (MobileAppSettings) entity;

            return base.Save(dataentity);
        }

        public void SetInactive(AppSettings entity)
        {
            var dataentity = (MobileAppSettings) entity;
            base.SetInactive(dataentity);
        }

        public void SetActive(AppSettings entity)
        {
            var dataentity = (MobileAppSettings) entity;
            base.SetActive(dataentity);
        }

        public void SetAsDeleted(AppSettings entity)
        {
            var dataentity = (MobileAppSettings) entity;
            base.SetAsDeleted(dataentity);
        }

        public AppSettings GetById(Guid Id, bool includeDeactivated = false)
        {
            return (AppSettings) base.GetById(Id);
        }

        /// <summary>
        /// Reads every row in the table with no filter, and casts each row to AppSettings lazily as
        /// the result is enumerated.
        /// </summary>
        public IEnumerable<AppSettings> GetAll(bool includeDeactivated = false)
        {
            var data =
                Database.Query<MobileAppSettings>("SELECT * FROM MobileAppSettings");

            return data.Select(settings => (AppSettings) settings);
        }

        public IEnumerable<AppSettings> GetItemUpdated(DateTime dateTime)
        {
            return base.GetItemUpdated(dateTime).Select(settings => (AppSettings) settings);
        }

        public Solnoto.Core.Domain.Master.Util.IPaginatedList<AppSettings> GetAll(int currentPage, int itemPerPage, string searchText, bool includeDeactivated = false)
        {
            throw new NotImplementedException();
        }
    }
}

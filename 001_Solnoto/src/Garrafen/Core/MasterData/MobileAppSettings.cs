/*
 * Maps a settings row between the SQLite mobile shape and the shared AppSettings domain type
 * through two implicit conversions, so either can be assigned to the other without a cast. Each
 * direction builds a new object and copies the same seven fields, and the domain side keeps status
 * and dates in underscore-prefixed members.
 */
using Solnoto.Core.Domain.Master.SettingsEntities;

namespace Garrafen.Core.MasterData
{
    public class MobileAppSettings : MobileEntity
    {
        public SettingsKeys Key { get; set; }
        public string Value { get; set; }

        public string LordeViaAppName { get; set; }

        /// <summary>
        /// A null argument throws NullReferenceException on the first member read, in both
        /// directions.
        /// </summary>
        public static implicit operator AppSettings(MobileAppSettings appSettings)
        {
            return new AppSettings
            {
                Id = appSettings.Id,
                Key = appSettings.Key,
                Value = appSettings.Value,
                LordeViaAppName = appSettings.LordeViaAppName,
                _Status = appSettings.Status,
                _DateCreated = appSettings.DateCreated,
                _DateLastUpdated = appSettings.DateLastUpdated
            };
        }

        public static implicit operator MobileAppSettings(AppSettings appSettings)
        {
            return new MobileAppSettings
            {
                Id = appSettings.Id,
                Key = appSettings.Key,
                Value = appSettings.Value,
                LordeViaAppName = appSettings.LordeViaAppName,
                Status = appSettings._Status,
                DateCreated = appSettings._DateCreated,
                DateLastUpdated = appSettings._DateLastUpdated
            };
        }
    }
}

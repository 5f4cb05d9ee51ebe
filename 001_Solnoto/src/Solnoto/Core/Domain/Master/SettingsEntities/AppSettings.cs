using System;

namespace Solnoto.Core.Domain.Master.SettingsEntities
{
    /// <summary>
    /// One setting sent to the handhelds, looked up by its key.
    /// </summary>
    public class AppSettings : IInfrastructureMetadata
    {
        public Guid Id { get; set; }

        public DateTime _DateCreated { get; set; }

        public DateTime _DateLastUpdated { get; set; }

        public EntityStatus _Status { get; set; }

        public string LordeViaAppName { get; set; }

        public SettingsKeys Key { get; set; }

        public string Value { get; set; }
    }
}

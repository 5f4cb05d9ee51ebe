using System;

namespace Solnoto.Core.Domain.Master.SettingsEntities
{
    /// <summary>
    /// One setting sent to the handhelds, looked up by its key.
    /// </summary>
    public class AppSettings
    {
        public Guid Id { get; set; }

        public SettingsKeys Key { get; set; }

        public string Value { get; set; }
    }
}

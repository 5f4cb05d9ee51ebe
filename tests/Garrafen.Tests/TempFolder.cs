using System;
using System.IO;
using Garrafen.Core.Storage;

namespace Garrafen.Tests
{
    /// <summary>
    /// A database file of its own in the temp folder, for the tests that build the app's storage
    /// without the phone.
    /// </summary>
    internal class TempFolder : IFileSystemLocations
    {
        public string DatabaseLocation { get; } = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
    }
}

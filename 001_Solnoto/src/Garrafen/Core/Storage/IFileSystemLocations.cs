namespace Garrafen.Core.Storage
{
    /// <summary>
    /// Core code reads the database location through this interface, not a fixed path.
    /// </summary>
    public interface IFileSystemLocations
    {
        string DatabaseLocation { get; }
    }
}

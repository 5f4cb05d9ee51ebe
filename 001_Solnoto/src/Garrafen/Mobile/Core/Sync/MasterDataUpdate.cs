namespace Garrafen.Mobile.Core.Sync
{
    /// <summary>
    /// Names the master-data download in sync events.
    /// </summary>
    public class MasterDataUpdate
    {
    }
}

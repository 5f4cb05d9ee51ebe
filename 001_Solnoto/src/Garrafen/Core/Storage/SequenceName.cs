namespace Garrafen.Core.Storage
{
    /// <summary>
    /// Values are implicit 0 to 4; inserting a member renumbers those after it.
    /// </summary>
    public enum SequenceName
    {
        DocumentReference,
        FielAquisition,
        VehicleLoading,
        VehicleManifest,
        VehicleUnloading,
    }
}

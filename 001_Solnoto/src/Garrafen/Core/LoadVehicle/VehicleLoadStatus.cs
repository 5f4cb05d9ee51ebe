namespace Garrafen.Core.LoadVehicle
{
    /// <summary>
    /// Empty is 0, so a default-initialised load status reads as Empty.
    /// </summary>
    public enum VehicleLoadStatus
    {
        Empty,
        Loaded,
        Dispatched
    }
}

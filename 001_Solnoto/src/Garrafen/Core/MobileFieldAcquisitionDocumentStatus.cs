namespace Garrafen.Core
{
    /// <summary>
    /// Where a purchase is on the handheld: stored as 0, 1 and 2, the values the app's SQL uses.
    /// </summary>
    public enum MobileFieldAcquisitionDocumentStatus
    {
        New = 0,
        Committed = 1,
        Dispatched = 2
    }
}

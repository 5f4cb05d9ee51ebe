/*
 * Setting keys numbered 1 to 8. The default value 0 matches none of them.
 */
namespace Solnoto.Core.Domain.Master.SettingsEntities
{
    public enum SettingsKeys
    {
        EnableGps = 1,
        EnableByPassVehicleLoading = 2,
        ActivateHarvestPluckingDate = 3,
        EnforceTransactionalWeightLimit = 4,
        EnableNumberOfContainersField = 5,
        EnableHubFirstSync = 6,
        EnableContainerNumberField = 7,
        AllowManualEntryOfWeight = 8
    }
}

/*
 * Enumerates hosting platforms numbered 1 to 5 and exposes the current one as a read-only setting,
 * so shared code can branch on where it runs.
 */
namespace Solnoto.Core.Utility.SharedCodeSettings
{
    public enum CurrentPlatformType
    {
        Win = 1, 
        Service = 2, 
        Azurerole = 3,
        LegacyWeb = 4,
        AzureWeb =5
    }

    public interface ISharedCodeSettings
    {
        CurrentPlatformType PlatformType { get; }
    }
}

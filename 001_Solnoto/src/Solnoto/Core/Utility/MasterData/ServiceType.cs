/*
 * Enumerates two service kinds with explicit values starting at 1, so a default zero value matches
 * neither member.
 */
namespace Solnoto.Core.Utility.MasterData
{
    public enum ServiceType
    {
        Cummulative = 1,
        Other =2
    }
}

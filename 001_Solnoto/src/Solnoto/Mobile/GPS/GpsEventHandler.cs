/*
 * Two parameterless void delegate types: one for starting GPS, one for logout.
 */
namespace Solnoto.Mobile.GPS
{
    public delegate void StartGpsServiceEventHandler();
    public delegate void LogoutEventHandler();
}

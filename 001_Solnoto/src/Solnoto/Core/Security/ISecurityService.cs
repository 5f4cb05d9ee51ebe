/*
 * Declares credential checking and the building of CustomPrincipal objects from an IIdentity, with
 * two separate construction calls.
 */
using System.Security.Principal;

namespace Solnoto.Core.Security
{
    public interface ISecurityService
    {
        bool Authenticate(string sUserName, string sPassword);

        CustomPrincipal ConstructCustomPrincipal(IIdentity idIdentity);

        CustomPrincipal ConstructAgriCustomPrincipal(IIdentity identity);
    }
}

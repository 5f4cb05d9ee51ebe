/*
 * A class that declares no members and derives only from object.
 */
namespace Solnoto.Core.Security
{
    public class CustomPrincipal
    {
    }
}

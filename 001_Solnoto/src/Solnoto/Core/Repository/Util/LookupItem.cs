/*
 * An empty class with no fields, properties or methods.
 */
namespace Solnoto.Core.Repository.Util
{
    public class LookupItem
    {
    }
}

/*
 * Unknown is 0 and therefore the default, although it is listed last.
 */
namespace Solnoto.Core.Domain.Master
{
    public enum Gender
    {
        Male = 1,
        Female = 2,
        Unknown = 0
    }
}

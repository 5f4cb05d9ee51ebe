/*
 * Entity lifecycle states run from 0 to 3, so New is the default value.
 */
namespace Solnoto.Core.Domain.Master
{
    public enum EntityStatus
    {
        New = 0,
        Active = 1,
        Inactive = 2,
        Deleted = 3
    }
}

/*
 * Like QueryEquipment, derives from QueryStandard and adds no members.
 */
namespace Solnoto.Core.Utility.MasterData
{
    public class QueryGrade : QueryStandard
    {
    }
}

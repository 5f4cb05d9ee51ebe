/*
 * Derives from QueryBase and is the base of QueryEquipment and QueryGrade.
 */
namespace Solnoto.Core.Utility.MasterData
{
    public class QueryStandard : QueryBase
    {
    }
}

/*
 * Derives from QueryStandard, itself a QueryBase, and adds no members.
 */
namespace Solnoto.Core.Utility.MasterData
{
    public class QueryEquipment : QueryStandard
    {
    }
}

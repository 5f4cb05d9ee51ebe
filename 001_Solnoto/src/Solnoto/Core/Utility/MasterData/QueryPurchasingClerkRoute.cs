/*
 * Derives directly from QueryBase, skipping QueryStandard, and has no members.
 */
namespace Solnoto.Core.Utility.MasterData
{
    public class QueryPurchasingClerkRoute : QueryBase
    {
    }
}

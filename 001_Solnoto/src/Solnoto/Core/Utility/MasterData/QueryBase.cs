/*
 * An empty base class from which QueryStandard and QueryPurchasingClerkRoute derive.
 */
namespace Solnoto.Core.Utility.MasterData
{
    public class QueryBase
    {
    }
}

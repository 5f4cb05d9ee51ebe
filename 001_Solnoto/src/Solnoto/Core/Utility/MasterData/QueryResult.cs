/*
 * A generic class that declares no members.
 */
namespace Solnoto.Core.Utility.MasterData
{
    public class QueryResult<T>
    {
    }
}

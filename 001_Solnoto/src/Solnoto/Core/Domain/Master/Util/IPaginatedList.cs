using System.Collections.Generic;

namespace Solnoto.Core.Domain.Master.Util
{
    /// <summary>
    /// One page of a longer list.
    /// </summary>
    public interface IPaginatedList<T> : IEnumerable<T>
    {
    }
}

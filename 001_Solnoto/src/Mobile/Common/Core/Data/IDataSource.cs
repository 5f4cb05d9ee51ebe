using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobile.Common.Core.Data
{
    /// <summary>
    /// Rows for a list, a page at a time: page number offset of pageSize rows.
    /// </summary>
    public interface IDataSource<T>
    {
        List<T> Fetch(int offset, int pageSize);

        Task<List<T>> FetchAsync(int offset, int pageSize);
    }
}

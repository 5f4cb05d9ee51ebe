/*
 * Serves an in-memory list of close-of-day purchase items to a list adapter one page at a time.
 */
using Garrafen.Core.Reports;
using Mobile.Common.Core.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Garrafen.Mobile.Reports.CloseOfDayPurchases
{
    internal class CloseDayPurchaseReceiptDataSource : IDataSource<CloseOfDayPurchaseDispatchItem>
    {
        private readonly List<CloseOfDayPurchaseDispatchItem> _mobileFarmers;

        public CloseDayPurchaseReceiptDataSource(List<CloseOfDayPurchaseDispatchItem> mobileFarmers)
        {
            _mobileFarmers = mobileFarmers;
        }


        public List<CloseOfDayPurchaseDispatchItem> Fetch(int offset, int pageSize)
        {
            // The offset is a page index, not an item count: offset 2 with pageSize 10 skips 20
            // items and returns items 20 to 29, and a page past the end gives an empty list.
            return _mobileFarmers.Skip(offset * pageSize).Take(pageSize).ToList();
        }

        public async Task<List<CloseOfDayPurchaseDispatchItem>> FetchAsync(int offset, int pageSize)
        {
            return null;
        }
    }
}

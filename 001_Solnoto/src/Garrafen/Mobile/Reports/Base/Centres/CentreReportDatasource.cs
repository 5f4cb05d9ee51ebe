/*
 * Serves a list of centres, given at construction, in pages to the list adapters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Garrafen.Core.MasterData.Entities;
using Mobile.Common.Core.Data;

namespace Garrafen.Mobile.Reports.Base.Centres
{
    internal class CentreReportDatasource : IDataSource<MobileCentre>
    {
        private readonly List<MobileCentre> _mobileFarmers;

        public CentreReportDatasource(List<MobileCentre> mobileFarmers)
        {
            _mobileFarmers = mobileFarmers;
        }

        public List<MobileCentre> Fetch(int offset, int pageSize)
        {
            // Offset is a page number, not an item index. Offset 2 with page size 10 skips 20
            // items and returns items 20 to 29, or fewer or none past the end.
            return _mobileFarmers.Skip(offset * pageSize).Take(pageSize).ToList();
        }

        public async Task<List<MobileCentre>> FetchAsync(int offset, int pageSize)
        {
            return null;
        }
    }
}

/*
 * Serves an in-memory list of commodity summary lines to paged list views through IDataSource,
 * slicing pages out of the list given to the constructor.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;

using Garrafen.Core.MasterData.Entities;
using Mobile.Common.Core.Data;
using Garrafen.Core.Reports;

namespace Garrafen.Mobile.Centres
{
    public class CentreSummaryDatasource:IDataSource<CommodityLine>
    {
        private readonly List<CommodityLine> _mobileCentres;
        public CentreSummaryDatasource(List<CommodityLine> mobileCentres)
        {
            _mobileCentres = mobileCentres;
        }
        public List<CommodityLine> Fetch(int offset, int pageSize)
        {
            return this._mobileCentres
                    .Skip(offset * pageSize)
                    .Take(pageSize).ToList();
        }

        public async System.Threading.Tasks.Task<List<CommodityLine>> FetchAsync(int offset, int pageSize)
        {
            return null;
        }
    }
}

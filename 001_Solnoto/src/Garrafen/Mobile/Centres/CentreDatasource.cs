/*
 * Serves an in-memory list of mobile centres to paged list views through IDataSource, slicing each
 * page from the list given at construction.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;

using Garrafen.Core.MasterData.Entities;
using Mobile.Common.Core.Data;

namespace Garrafen.Mobile.Centres
{
    public class CentreDatasource:IDataSource<MobileCentre>
    {
        private readonly List<MobileCentre> _mobileCentres;
        public CentreDatasource(List<MobileCentre> mobileCentres)
        {
            _mobileCentres = mobileCentres;
        }
        /// <summary>
        /// offset counts pages: offset 0 with pageSize 15 returns the first 15 centres, and offset
        /// 1 with the same size returns centres 16 to 30.
        /// </summary>
        public List<MobileCentre> Fetch(int offset, int pageSize)
        {
            return this._mobileCentres
                    .Skip(offset * pageSize)
                    .Take(pageSize).ToList();
        }

        public async System.Threading.Tasks.Task<List<MobileCentre>> FetchAsync(int offset, int pageSize)
        {
            return null;
        }
    }
}

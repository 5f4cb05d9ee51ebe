/*
 * Serves an in-memory list of cooperatives to the list adapter one page at a time, and the
 * synchronous Fetch does the paging.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Garrafen.Core.MasterData.Entities;
using Mobile.Common.Core.Data;

namespace Garrafen.Mobile.Cooperavites
{
 public class CooperativeDataSource : IDataSource<MobileCooperative>
    {
        private readonly List<MobileCooperative> _mobileCooperatives;

        public CooperativeDataSource(List<MobileCooperative> mobileCooperatives)
        {
            _mobileCooperatives = mobileCooperatives;
        }


        public List<MobileCooperative> Fetch(int offset, int pageSize)
        {
            // The offset is a page index, not an item count: offset 2 with pageSize 10 skips 20
            // items and returns items 20 to 29, or fewer or none past the end of the list.
            return _mobileCooperatives.Skip((offset)*pageSize).Take(pageSize).ToList();
        }

        public async Task<List<MobileCooperative>> FetchAsync(int offset, int pageSize)
        {
          return null;

        }
    }
}

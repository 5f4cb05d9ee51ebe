/*
 * Serves an in-memory list of mobile farmers to paged list views through IDataSource, with the
 * same page slicing in both the plain and the task-returning fetch.
 */
using Garrafen.Core.MasterData.Entities;
using Mobile.Common.Core.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Garrafen.Mobile.Centres
{
    public class FarmerDatasource : IDataSource<MobileFarmer>
    {
        private readonly List<MobileFarmer> _mobileFarmers;
        public FarmerDatasource(List<MobileFarmer> mobileFarmers)
        {
            _mobileFarmers = mobileFarmers;
        }
        /// <summary>
        /// offset 1 with pageSize 50 skips the first 50 farmers and returns up to the next 50.
        /// </summary>
        public List<MobileFarmer> Fetch(int offset, int pageSize)
        {
            return _mobileFarmers.Skip(offset * pageSize)
                    .Take(pageSize).ToList();
        }

        /// <summary>
        /// Nothing here is awaited, so the method runs synchronously and returns the same page as
        /// Fetch inside a completed task.
        /// </summary>
        public  async Task<List<MobileFarmer>> FetchAsync(int offset, int pageSize)
        {
            var items = _mobileFarmers.Skip(offset * pageSize)
                    .Take(pageSize);
            return items.ToList();
        }
    }
}

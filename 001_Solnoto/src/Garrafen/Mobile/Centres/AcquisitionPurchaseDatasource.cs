/*
 * Serves an in-memory list of mobile acquisition transaction entries to paged list views through
 * IDataSource, slicing pages out of the list passed to the constructor.
 */
using Garrafen.Core;
using Garrafen.Core.MasterData.Entities;
using Mobile.Common.Core.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Garrafen.Mobile.Centres
{
    public class AcquisitionPurchaseDatasource : IDataSource<MobileAcquisitionTransactionEntry>
    {
        private readonly List<MobileAcquisitionTransactionEntry> _fieldAcquisitions;
        public AcquisitionPurchaseDatasource(List<MobileAcquisitionTransactionEntry> fieldAcquisitions)
        {
            _fieldAcquisitions = fieldAcquisitions;
        }
        /// <summary>
        /// Pages are counted in whole pages: offset 3 with pageSize 10 skips 30 entries and returns
        /// at most the next 10, and a page past the end yields an empty list.
        /// </summary>
        public List<MobileAcquisitionTransactionEntry> Fetch(int offset, int pageSize)
        {
            return _fieldAcquisitions
                    .Skip(offset * pageSize)
                    .Take(pageSize).ToList();
        }

        public async Task<List<MobileAcquisitionTransactionEntry>> FetchAsync(int offset, int pageSize)
        {
            return null;
        }
    }
}

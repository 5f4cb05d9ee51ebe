/*
 * Serves an in-memory list of field acquisition report line items to paged list views through
 * IDataSource, taking each page from the list handed to the constructor.
 */
using Garrafen.Core.TransactionalOptimisation.FieldAcquisition;
using Mobile.Common.Core.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Garrafen.Mobile.Centres
{
    public class AcqusitionReportDatasource : IDataSource<FieldAcquisitionDataLineItem>
    {
        private readonly List<FieldAcquisitionDataLineItem> _acquisitionDataLineItems;
        public AcqusitionReportDatasource(List<FieldAcquisitionDataLineItem> items)
        {
            _acquisitionDataLineItems = items;
        }

        /// <summary>
        /// offset is multiplied by pageSize, so offset 1 with pageSize 25 skips the first 25 line
        /// items and returns up to the next 25; a short last page returns only what remains.
        /// </summary>
        public List<FieldAcquisitionDataLineItem> Fetch(int offset, int pageSize)
        {
            return _acquisitionDataLineItems
                    .Skip(offset * pageSize)
                    .Take(pageSize).ToList();
        }

        public Task<List<FieldAcquisitionDataLineItem>> FetchAsync(int offset, int pageSize)
        {
            return Task.FromResult(new List<FieldAcquisitionDataLineItem>());
        }
    }
}

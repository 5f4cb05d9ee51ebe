/*
 * Serves an in-memory list of field acquisition details to paged list views through IDataSource,
 * cutting each page out of the list given at construction.
 */
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.VehicleLoadingUnloading;
using Mobile.Common.Core.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Garrafen.Mobile.Centres
{
    public class AcquisitionDatasource : IDataSource<FieldAquistionDetails>
    {
        /// <summary>
        /// Only the caller's list reference is stored, and Fetch queries it again on every call, so
        /// later changes to that list show up in later pages.
        /// </summary>
        private readonly List<Garrafen.Core.VehicleLoadingUnloading.FieldAquistionDetails> _fieldAcquisitions;
        public AcquisitionDatasource(List<Garrafen.Core.VehicleLoadingUnloading.FieldAquistionDetails> fieldAcquisitions)
        {
            _fieldAcquisitions = fieldAcquisitions;
        }
        /// <summary>
        /// offset is a page index, not an item count: offset 2 with pageSize 20 skips 40 items and
        /// returns items 41 to 60, and a page past the end comes back as an empty list.
        /// </summary>
        public List<FieldAquistionDetails> Fetch(int offset, int pageSize)
        {
            return this._fieldAcquisitions
                    .Skip(offset * pageSize)
                    .Take(pageSize).ToList();
        }

        public async Task<List<FieldAquistionDetails>> FetchAsync(int offset, int pageSize)
        {
            return null;
        }
    }
}

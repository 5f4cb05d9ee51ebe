/*
 * Serves a list of loading summaries, held in memory and given at construction, to a paged list
 * view through IDataSource, handing out one page per request.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

using Garrafen.Core;
using Garrafen.Core.LoadVehicle;
using Garrafen.Core.Reports;
using Garrafen.Core.Reports.DispatchReports;
using Garrafen.Core.Storage;

using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Repository.Master.CostCentreRepositories;

using Mobile.Common;
using Mobile.Common.Core.Data;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;




namespace Garrafen.Mobile.DispatchVehicle.DispatchVehicleContents
{

    public class DispatchcontentDataSource : IDataSource<LoadingSummary>
    {
        private readonly List<LoadingSummary> _vehicleLoadings;

        public DispatchcontentDataSource(List<LoadingSummary> vehicleLoadings)
        {
            _vehicleLoadings = vehicleLoadings;
        }

        /// <summary>
        /// Treats offset as a page number, not an item index: offset 2 with pageSize 10 skips 20
        /// items and returns items 20 to 29. The last page may be shorter, and pages past the end
        /// come back empty.
        /// </summary>
        public List<LoadingSummary> Fetch(int offset, int pageSize)
        {
            return _vehicleLoadings
                .Skip(offset * pageSize)
                .Take(pageSize)
                .ToList();
        }

        public async Task<List<LoadingSummary>> FetchAsync(int offset, int pageSize)
        {
            return null;
        }
    }
}

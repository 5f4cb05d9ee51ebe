/*
 * Declares search-text lookups for selection lists, each returning LookupItem entries for
 * products, warehouses, routes, commodities, grades, periods, contact owners and stores.
 */
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Util
{
    public interface ILookupUtility
    {
        /// <summary>
        /// Returns a tuple: Item1 holds the LookupItem list and Item2 a separate untyped sequence;
        /// salesmanId may be null.
        /// </summary>
        Tuple<List<LookupItem>, IEnumerable<object>> LoadProducts(Guid? salesmanId, string searchText, bool issueInventoryProducts, Guid costCentreId);

        List<LookupItem> LoadWarehouses(string searchText);

        List<LookupItem> LoadAllRoutes(string searchText);

        List<LookupItem> LoadCommodities(string searchText);

        /// <summary>
        /// Narrows the grade search to one commodity id.
        /// </summary>
        List<LookupItem> LoadCommodityGrades(string searchText, Guid commodityId);

        List<LookupItem> LoadAllPeriods(string searchText);

        /// <summary>
        /// contactOwnerType is passed as an int, not an enum.
        /// </summary>
        List<LookupItem> LoadAllContactOwners(int contactOwnerType, Guid costCentreId, string searchText);

        List<LookupItem> LoadStores(string searchText);
    }
}

/*
 * Response carrying an array of table names in TablesToSync, plus inherited error text.
 */
namespace Solnoto.Core.ClientApp.CommandResults
{
    public class ResponseCostCentreSyncTables : ResponseBase
    {
        public string[] TablesToSync { get; set; }
    }
}

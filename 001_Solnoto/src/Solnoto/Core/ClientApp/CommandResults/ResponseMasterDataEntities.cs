/*
 * Response type adding a private array of master-data table names to the inherited error text.
 */
namespace Solnoto.Core.ClientApp.CommandResults
{
    public class ResponseMasterDataEntities : ResponseBase
    {
        string[] MasterDataTables { get; set; }
    }
}

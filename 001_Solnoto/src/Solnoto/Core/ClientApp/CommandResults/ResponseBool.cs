/*
 * Response reporting success or failure as one boolean, plus inherited error text.
 */
namespace Solnoto.Core.ClientApp.CommandResults
{
    public class ResponseBool : ResponseBase
    {
        public bool Success { get; set; }
    }
}

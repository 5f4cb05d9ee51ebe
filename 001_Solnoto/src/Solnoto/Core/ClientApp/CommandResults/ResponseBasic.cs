/*
 * Response with a result string, extra result text and a status flag, plus inherited error text.
 */
namespace Solnoto.Core.ClientApp.CommandResults
{
    public class ResponseBasic : ResponseBase
    {
        public string Result { get; set; }
        public string ResultInfo { get; set; }
        public bool Status { get; set; }
    }
}

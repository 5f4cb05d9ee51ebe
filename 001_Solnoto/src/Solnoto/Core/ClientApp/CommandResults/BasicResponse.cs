/*
 * Simple reply pairing an informational message with a boolean status flag.
 */
namespace Solnoto.Core.ClientApp.CommandResults
{
    public class BasicResponse
    {
        public string Info { get; set; }
        public bool Status { get; set; }
    }
}

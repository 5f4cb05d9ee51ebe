/*
 * Common base for responses, giving every subclass one error-information string.
 */
namespace Solnoto.Core.ClientApp.CommandResults
{
    public abstract class ResponseBase
    {
        public string ErrorInfo { get; set; }
    }
}

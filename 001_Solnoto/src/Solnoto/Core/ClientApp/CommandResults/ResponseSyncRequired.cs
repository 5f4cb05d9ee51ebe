/*
 * Response saying, through one flag, whether a sync is required.
 */
namespace Solnoto.Core.ClientApp.CommandResults
{
    public class ResponseSyncRequired : ResponseBase
    {
        public bool RequiresToSync { get; set; }
    }
}

/*
 * Client contract that uploads one local command envelope or pings the server, both against a base
 * URL the caller supplies.
 */
using Garrafen.Mobile.Envelopes;


namespace Garrafen.Mobile.Core.Sync.Outgoing
{
    public interface ICommandEnvelopeUploadClient
    {
        UploadEnvelopeResponse UploadCommandEnvelope(MobileCommandEnvelope localCommandEnvelope, string baseUrl);
        bool PingServerEndPoint(string baseUrl);
    }
}

using Garrafen.Mobile.Core.Envelopes;
using Garrafen.Mobile.Core.Sync.Outgoing;
using Garrafen.Mobile.Sync.Outgoing;
using Solnoto.Core.ClientApp;
using StructureMap;

namespace Garrafen.Mobile.Core.Sync
{
    /// <summary>
    /// The outgoing side of sync: the envelope queue, the router that fills it and the client that
    /// uploads it.
    /// </summary>
    public class SyncModule : Registry
    {
        public SyncModule()
        {
            For<IMobileCommandEnvelopeRepository>().Use<MobileCommandEnvelopeRepository>();
            For<IOutgoingCommandEnvelopeRouter>().Use<OutgoingCommandEnvelopeRouter>();
            For<ICommandEnvelopeUploadClient>().Use<CommandEnvelopeUploadClient>();
        }
    }
}

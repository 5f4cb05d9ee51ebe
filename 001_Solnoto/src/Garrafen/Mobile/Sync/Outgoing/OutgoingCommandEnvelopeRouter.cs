/*
 * Stores each outgoing command envelope on the device instead of sending it. The envelope is
 * explicitly converted to a MobileCommandEnvelope and saved through the local envelope repository
 * supplied to the constructor.
 */
using Solnoto.Core.ClientApp;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Garrafen.Mobile.Core.Envelopes;
using Garrafen.Mobile.Envelopes;

namespace Garrafen.Mobile.Sync.Outgoing
{
    public class OutgoingCommandEnvelopeRouter : IOutgoingCommandEnvelopeRouter
    {
        private readonly MobileCommandEnvelopeRepository localCommandEnvelopeRepository;

        public OutgoingCommandEnvelopeRouter(MobileCommandEnvelopeRepository localCommandEnvelopeRepository)
        {
            this.localCommandEnvelopeRepository = localCommandEnvelopeRepository;
        }

        public void RouteCommandEnvelope(CommandEnvelope envelope)
        {
            localCommandEnvelopeRepository.Save((MobileCommandEnvelope)envelope); 
        }
    }
}

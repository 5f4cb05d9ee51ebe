/*
 * Single-method contract that passes an outgoing CommandEnvelope on and returns nothing to the
 * caller.
 */
using Solnoto.Core.DomainCommands.Commands.CommandPackage;

namespace Solnoto.Core.ClientApp
{
    public interface IOutgoingCommandEnvelopeRouter
    {
        void RouteCommandEnvelope(CommandEnvelope envelope);
    }
}

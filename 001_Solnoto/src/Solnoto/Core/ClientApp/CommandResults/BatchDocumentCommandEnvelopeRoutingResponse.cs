/*
 * Response carrying a list of command envelopes, plus the inherited error text; the constructor
 * starts the list empty so callers can add to it at once.
 */
using System.Collections.Generic;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;

namespace Solnoto.Core.ClientApp.CommandResults
{
    public class BatchDocumentCommandEnvelopeRoutingResponse : ResponseBase
    {
        public BatchDocumentCommandEnvelopeRoutingResponse()
        {
            Envelopes = new List<CommandEnvelope>();
        }
        public List<CommandEnvelope> Envelopes { get; set; }
    }
}

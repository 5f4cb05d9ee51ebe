/*
 * Wraps a CommandEnvelope for mobile storage by keeping the whole envelope as indented JSON in
 * Contents, next to its parent document's id and type and a routing status. The two implicit
 * conversions make a round trip: converting in serializes the envelope and marks it Pending, and
 * converting out deserializes Contents back into a CommandEnvelope.
 */
using System;
using Garrafen.Core.MasterData;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Newtonsoft.Json;

namespace Garrafen.Mobile.Envelopes
{
    public class MobileCommandEnvelope : MobileEntity
    {
        public Guid DocumentId { get; set; }
        public DocumentType DocumentType { get; set; }
        public CommandType CommandType { get { return JsonConvert.DeserializeObject<MobileCommandEnvelope>(Contents).CommandType; } }
        public string Contents { get; set; }
        public RoutingStatus RoutingStatus { get; set; }
        public int ProcessingOrder { get; set; }
        public String ErrorMessage { get; set; }

        public static implicit operator CommandEnvelope(MobileCommandEnvelope commandEnvelope)
        {
            // Only Contents is read, so edits to the wrapper's Id, DocumentId or RoutingStatus do
            // not reach the returned envelope.
            return JsonConvert.DeserializeObject<CommandEnvelope>(commandEnvelope.Contents);
        }

        public static implicit operator MobileCommandEnvelope(CommandEnvelope commandEnvelope)
        {
            var xContents = JsonConvert.SerializeObject(commandEnvelope, Newtonsoft.Json.Formatting.Indented);
            return new MobileCommandEnvelope()
            {
                Id = commandEnvelope.Id,
                DocumentId = commandEnvelope.ParentDocument.Id,
                DocumentType = commandEnvelope.ParentDocument.DocumentType,
                Contents = xContents,
                RoutingStatus = RoutingStatus.Pending
            };
        }
    }
}

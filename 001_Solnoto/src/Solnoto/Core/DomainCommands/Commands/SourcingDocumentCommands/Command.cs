/*
 * Base for every sourcing document command: it holds the identity, target document, user, cost
 * centre, optional location, two tick values and an execution order. Each subclass supplies a
 * constant CommandType.
 */
using System;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.DomainCommands.Serialization;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Newtonsoft.Json;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands
{
    /// <summary>
    /// Routes JSON reading of Command through JsonCommandConverter, which picks the concrete
    /// subclass from the CommandType value.
    /// </summary>
    [JsonConverter(typeof(JsonCommandConverter))]
    public abstract class Command
    {
        public Guid CommandId { get; set; }
        public abstract Solnoto.Core.Commands.CommandType CommandType { get; }
        public DocumentRef ApplyToDocument { get; set; }
        public Guid EnvelopeId { get; set; }
        public UserRef CommandGeneratedByUser { get; set; }
        public CostCentreRef CommandGeneratedByCostCentre { get; set; }
        /// <summary>
        /// Nullable, so a command without a location keeps null instead of 0.
        /// </summary>
        public double? Longitude { get; set; }
        public double? Latitude { get; set; }
        public long CommandGenerationTick { get; set; }
        public long CommandServerArrivalTick { get; set; }
        public int DocumentCommandExecutionOrder { get; set; }
    }
}

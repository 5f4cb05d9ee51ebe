/*
 * Carries a batch of commands for one parent document, along with the issuing cost centre and the
 * field route. It also holds tick stamps for client generation, server arrival and routing, and a
 * server processing status. Consumers can read the commands sorted by their per-document execution
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;

namespace Solnoto.Core.DomainCommands.Commands.CommandPackage
{
    public class CommandEnvelope
    {
        public CommandEnvelope()
        {
            // The route starts as an empty RouteRef and the command list starts empty, never null.
            this.FieldRoute = RouteRef.CreateEmpty();
            this.Commands = new List<Command>();
        }
        public Guid Id { get; set; }
        public DocumentRef ParentDocument { get; set; }
        public CostCentreRef GeneratedByCostCentre { get; set; }
        public RouteRef FieldRoute { get; set; }
        public long EnvelopeClientGeneratedTick { get; set; }
        public long EnvelopeArrivedAtServerTick { get; set; }
        public long EnvelopeRoutedAtServerTick { get; set; }
        public ServerEnvelopeProcessingStatus ServerProcessingStatus   { get; set; }
        public List<Command> Commands { get; set; }

        /// <summary>
        /// This builds a new sorted list on each read. OrderBy is stable, so commands with equal
        /// orders keep their list order; for example, orders 3, 1, 2 come back as 1, 2, 3.
        /// </summary>
        public List<Command> CommandsByExecutionOrder { get { return this.Commands.OrderBy(n => n.DocumentCommandExecutionOrder).ToList();  } }

    }
}

/*
 * Abstract base for commands that create a document, adding to Command the issue date, issuer cost
 * centre, route and user, and a free-text document reference.
 */
using System;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;

namespace Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands
{
    public abstract class CreateCommand : Command
    {
        public DateTime DocumentDateIssued { get; set; }
        public CostCentreRef DocumentIssuerCostCentre { get; set; }
        public RouteRef DocumentIssuerRoute { get; set; }
        public UserRef DocIssuerUser { get; set; }
        public string DocumentReference { get; set; }
    }
}

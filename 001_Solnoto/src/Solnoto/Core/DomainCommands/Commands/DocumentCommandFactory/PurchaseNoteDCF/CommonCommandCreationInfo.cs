/*
 * Argument bags for the command factories. Both carry the issuing user and cost centre; the
 * creation info also adds a route and a document reference.
 */
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;

namespace Solnoto.Core.DomainCommands.Commands.DocumentCommandFactory.PurchaseNoteDCF
{
    public class CommonCommandCreationInfo
    {
        public UserRef GeneratedByUser { get; set; }

        public CostCentreRef GeneratedByCostCentre { get; set; }

        public RouteRef GeneratedOnRoute { get; set; }

        public string DocumentReference { get; set; }
    }

    public class CommonCommandInfo
    {
        public UserRef GeneratedByUser { get; set; }

        public CostCentreRef GeneratedByCostCentre { get; set; }
    }
}

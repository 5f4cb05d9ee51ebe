using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// A route that a purchasing clerk buys on.
    /// </summary>
    public class PurchasingClerkRoute
    {
        public Guid Id { get; set; }

        public RouteRef Route { get; set; }

        public CostCentreRef PurchasingClerkRef { get; set; }
    }
}

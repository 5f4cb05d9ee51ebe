using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    public class PurchasingClerkRoute
    {
        public Guid Id { get; set; }
    }
}

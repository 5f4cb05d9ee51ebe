/*
 * Holds a client's basic configuration, made of a single cost centre reference.
 */
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.ClientApp
{
    public class BasicConfig
    {
        public CostCentreRef CostCentre { get; set; }
    }
}

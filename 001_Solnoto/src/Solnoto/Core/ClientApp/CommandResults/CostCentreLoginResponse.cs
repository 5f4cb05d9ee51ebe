/*
 * Login reply carrying a cost centre reference, plus the error text inherited from ResponseBase.
 */
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;

namespace Solnoto.Core.ClientApp.CommandResults
{
    public class CostCentreLoginResponse : ResponseBase
    {
        public CostCentreRef CostCentre { get; set; }
    }
}

/*
 * Extends the cost-centre contract with a lookup of the HubRejectedGradeStore for a hub
 * cost-centre id.
 */
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface IHubRejectedGradeStoreRepository : ICostCentreRepository
    {
        HubRejectedGradeStore GetForHub(System.Guid hubCostCentreId);

    }
}

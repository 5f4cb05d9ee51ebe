/*
 * Extends the cost-centre contract with a lookup of the HubPurchasingStore for a hub id.
 */
using Solnoto.Core.Domain.Master.CostCentreEntities;
using System;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface IHubPurchasingStoreRepository : ICostCentreRepository
    {
        HubPurchasingStore GetForHub(Guid hubCCId);
    }
}

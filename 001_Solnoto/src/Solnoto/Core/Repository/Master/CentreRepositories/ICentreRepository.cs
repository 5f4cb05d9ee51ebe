/*
 * Adds a lookup of one centre's cooperatives to master-data access for centres.
 */
using System.Collections.Generic;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.SupplierEntities;

namespace Solnoto.Core.Repository.Master.CentreRepositories
{
    public interface ICentreRepository : IRepositoryMaster<Centre>
    {
        List<Cooperative> GetAllCooperativesForCentre(CentreRef centreRef);
    }
}

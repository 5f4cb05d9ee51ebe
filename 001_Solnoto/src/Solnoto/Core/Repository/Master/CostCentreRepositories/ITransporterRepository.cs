/*
 * Extends the cost-centre contract for transporters with a typed query and a lookup by hub.
 */
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface ITransporterRepository : ICostCentreRepository
    {
        QueryResult<Transporter> Query(QueryStandard query);

        /// <summary>
        /// Takes a hub as a CostCentreRef and returns the transporters linked to it.
        /// </summary>
        List<Transporter> GetTransportersForHub(CostCentreRef hub);
    }
}

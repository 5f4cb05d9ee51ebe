/*
 * Declares the base cost-centre storage contract, which the hub, store, stack, transporter,
 * producer and clerk repositories all extend, so every one of them inherits these members.
 */
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface ICostCentreRepository : IRepositoryMaster<CostCentre>, IValidation<CostCentre>
    {
        List<CostCentre> GetByRegionId(Guid regionId, bool includeDeactivated = false);

        /// <summary>
        /// The lookup needs both a code and a CostCentreType, so the same code can be resolved per
        /// type; showInActive defaults to false.
        /// </summary>
        CostCentre GetByCode(string code, CostCentreType costcentretype, bool showInActive = false);

        /// <summary>
        /// Persists a CostCentreMapping through its own call, apart from the inherited entity
        /// members.
        /// </summary>
        void SaveMapping(CostCentreMapping map);

        QueryResult<CostCentre> Query(QueryBase q);
    }
}

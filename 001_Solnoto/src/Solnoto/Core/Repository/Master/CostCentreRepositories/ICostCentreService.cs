/*
 * Declares cost-centre lookups at service level: combined info for an id, single or all cost
 * centres, a login returning a CostCentreLoginResponse, and child references for a parent.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface ICostCentreService
    {
        CostCentreCommonInfo LookupAllCostCentres(Guid id);

        CostCentre LookupCostCentre(Guid id);

        List<CostCentre> GetAll();

        CostCentreLoginResponse CostCentreLogin(string username, string password, string userType);

        /// <summary>
        /// Returns an array of references, where the other list members return List.
        /// </summary>
        CostCentreRef[] GetByParentReference(CostCentreRef parentCostCentre);
    }
}

using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// What every cost centre shares, enough to tell which repository holds the full entity.
    /// </summary>
    public class CostCentreCommonInfo
    {
        public Guid Id { get; set; }

        public CostCentreType CostCentreType { get; set; }
    }
}

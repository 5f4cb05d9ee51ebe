using System;

namespace Solnoto.Core.Domain.Master.SupplierEntities
{
    /// <summary>
    /// Only an identity; Farmer here holds no Farm property.
    /// </summary>
    public class Farm
    {
        public Guid Id { get; set; }
    }
}

using System;
using Solnoto.Core.Domain.Master.CentreEntity;

namespace Solnoto.Core.Domain.Master.SupplierEntities
{
    /// <summary>
    /// A centre where a farmer delivers.
    /// </summary>
    public class FarmerCentre
    {
        public Guid Id { get; set; }

        public CentreRef Centre { get; set; }

        public FarmerRef Farmer { get; set; }
    }
}

using System;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Master.SupplierEntities
{
    /// <summary>
    /// A farmers' cooperative that sells as one supplier.
    /// </summary>
    public class Cooperative : MasterEntity<CooperativeRef>
    {
        public Cooperative()
            : base(Guid.Empty)
        {
        }

        public string Name { get; set; }

        public override CooperativeRef GetMasterDataRef()
        {
            return new CooperativeRef { Id = Id, Name = Name };
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Cooperative; }
        }

        public override ValidationResultInfo Validate()
        {
            return this.BasicValidation();
        }
    }
}

/*
 * A centre master entity. It builds its CentreRef from its own Id and Name and reports the Centre
 * kind. Validation goes to the shared BasicValidation extension.
 */
using System;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Master.CentreEntity
{
    /// <summary>
    /// A buying centre on a route, where farmers deliver.
    /// </summary>
    public class Centre : MasterEntity<CentreRef>
    {
        /// <summary>
        /// Starts with Guid.Empty as its id, which CentreRef.IsValid rejects, so a ref taken before
        /// an id is set is invalid.
        /// </summary>
        public Centre()
            : base(Guid.Empty)
        {
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public RouteRef Route { get; set; }

        public override CentreRef GetMasterDataRef()
        {
            return new CentreRef { Id = Id, Name = Name };
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Centre; }
        }

        public override ValidationResultInfo Validate()
        {
            return this.BasicValidation();
        }
    }
}

/*
 * Buying route as master data, holding a name and a parent hub ref. Validation is delegated to
 * BasicValidation.
 */
using System;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// A buying route of a hub; its centres are where farmers deliver.
    /// </summary>
    public class Route : MasterEntity<RouteRef>
    {
        /// <summary>
        /// Starts with Guid.Empty as its id, and the MasterEntity constructor sets the status to
        /// Active.
        /// </summary>
        public Route()
            : base(Guid.Empty)
        {
        }

        public Route(Guid id)
            : base(id)
        {
        }

        public string Name { get; set; }

        public CostCentreRef ParentHub { get; set; }

        /// <summary>
        /// The ref carries only Id and Name; ParentHub is not copied into it.
        /// </summary>
        public override RouteRef GetMasterDataRef()
        {
            return new RouteRef { Id = Id, Name = Name };
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Route; }
        }

        public override ValidationResultInfo Validate()
        {
            return this.BasicValidation();
        }
    }
}

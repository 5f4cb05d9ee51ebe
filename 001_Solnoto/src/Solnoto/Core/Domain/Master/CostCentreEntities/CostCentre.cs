using System;
using System.Collections.Generic;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// A place that holds or handles commodity: a hub, its stores and stacks, a producer, a
    /// purchasing clerk or a transporter. ParentCostCentre links a stack to its store and a store
    /// to its hub.
    /// </summary>
    public abstract class CostCentre : MasterEntity<CostCentreRef>
    {
        protected CostCentre(Guid id)
            : base(id)
        {
        }

        protected CostCentre(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus status)
            : base(id, dateCreated, dateLastUpdated, status)
        {
        }

        public string Name { get; set; }

        public string CostCentreCode { get; set; }

        public CostCentreType CostCentreType { get; set; }

        public CostCentreRef ParentCostCentre { get; set; }

        public Guid ParentCostCentreId { get; set; }

        public List<Contact> Contact { get; set; }

        public string Latitude { get; set; }

        public string Longitude { get; set; }

        public string VatRegistrationNo { get; set; }

        public override CostCentreRef GetMasterDataRef()
        {
            return new CostCentreRef(Id, Name, CostCentreType, MasterDataType);
        }

        public override ValidationResultInfo Validate()
        {
            return this.BasicValidation();
        }
    }
}

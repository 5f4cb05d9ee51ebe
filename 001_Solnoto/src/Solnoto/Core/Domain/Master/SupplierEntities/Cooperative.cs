/*
 * Cooperative supplier as master data, with contact details, a physical and a postal address, and
 * its buying centres. Its ref keeps only Id and Name, and validation is delegated to
 * BasicValidation.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.Master.MDValueTypes;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Master.SupplierEntities
{
    /// <summary>
    /// A farmers' cooperative that sells as one supplier.
    /// </summary>
    public class Cooperative : MasterEntity<CooperativeRef>
    {
        /// <summary>
        /// Starts with Guid.Empty as its id and Active as its status; no constructor takes an id.
        /// </summary>
        public Cooperative()
            : base(Guid.Empty)
        {
        }

        public string Name { get; set; }

        public string BusinessNo { get; set; }

        public string Email { get; set; }

        public string PhoneNo { get; set; }

        /// <summary>
        /// Both addresses and BuyingCentres stay null until assigned.
        /// </summary>
        public PostalAddress PhysicalAddress { get; set; }

        public PostalAddress PostalAddress { get; set; }

        public List<CooperativeCentre> BuyingCentres { get; set; }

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

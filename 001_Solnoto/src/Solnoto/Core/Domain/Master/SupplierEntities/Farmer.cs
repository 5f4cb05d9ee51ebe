/*
 * Farmer as master data, with a code, personal details, two addresses and buying centres. Its ref
 * takes its name from Fullname, and validation is delegated to BasicValidation.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.Master.MDValueTypes;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Master.SupplierEntities
{
    /// <summary>
    /// A farmer who delivers commodity at a centre.
    /// </summary>
    public class Farmer : MasterEntity<FarmerRef>
    {
        public Farmer()
            : base(Guid.Empty)
        {
            // Created here so that Fullname does not hit a null on a new farmer. The addresses and
            // BuyingCentres stay null.
            PersonalDetails = new PersonalDetails();
        }

        public string Code { get; set; }

        public PersonalDetails PersonalDetails { get; set; }

        public PostalAddress PhysicalAddress { get; set; }

        public PostalAddress PostalAddress { get; set; }

        public List<FarmerCentre> BuyingCentres { get; set; }

        /// <summary>
        /// First name and surname; the middle name is left out.
        /// </summary>
        public string Fullname()
        {
            // A null part formats as empty, and Trim drops the space left over. A null Surname
            // gives the first name alone, and both null give "". Setting PersonalDetails to null
            // makes this throw.
            return string.Format("{0} {1}", PersonalDetails.FirstName, PersonalDetails.Surname).Trim();
        }

        public override FarmerRef GetMasterDataRef()
        {
            // The ref gets only Id and the full name; Code is not copied.
            return new FarmerRef { Id = Id, Name = Fullname() };
        }

        /// <summary>
        /// The reported kind is Farmer.
        /// </summary>
        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Farmer; }
        }

        public override ValidationResultInfo Validate()
        {
            return this.BasicValidation();
        }
    }
}

/*
 * Describes a property to be inspected on a commodity, and the reference type that other entities
 * embed to point at it. The Required attributes on Name and InspectionParameterType carry the
 * entity's data-annotation rules. The reference copies Id, Name and InspectionParameterType, and
 * its IsValid checks only Id and Name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Master.CommodityEntities
{
    public class CommodityInspectionProperty : MasterEntity<CommodityInspectionPropertyRef>
    {

        public CommodityInspectionProperty(Guid id)
            : base(id)
        {
        }


        public CommodityInspectionProperty()
            : base(new Guid())
        {
        }

        public CommodityInspectionProperty(Guid id,
                              DateTime dateCreated,
                              DateTime dateLastUpdated,
                              EntityStatus status)
            : base(id,
                   dateCreated,
                   dateLastUpdated,
                   status)
        {
        }

        /// <summary>
        /// Data-annotation rule with its error text; Validate adds no checks of its own beyond
        /// BasicValidation.
        /// </summary>
        [Required(ErrorMessage = "Name Is Required")]
        public string Name { get; set; }

        public string Description { get; set; }

        public CommodityRef Commodity { get; set; }

        [Required(ErrorMessage = "InspectionParameterType Is Required")]
        public InspectionParameterType InspectionParameterType { get; set; }

        /// <summary>
        /// Description and Commodity are not carried into the reference.
        /// </summary>
        public override CommodityInspectionPropertyRef GetMasterDataRef()
        {
            return new CommodityInspectionPropertyRef
            {
                Id = Id,
                Name = Name,
                InspectionParameterType = InspectionParameterType
            };
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.CommodityInspectionProperty; }
        }

        public override ValidationResultInfo Validate()
        {
            var result = this.BasicValidation();
            return result;
        }


    }

    /// <summary>
    /// ComplexType lets Entity Framework store this reference as columns inside the owning entity's
    /// table rather than in a table of its own.
    /// </summary>
    [ComplexType]
    public class CommodityInspectionPropertyRef : MasterDataRef
    {
        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.CommodityInspectionProperty; }
        }

        /// <summary>
        /// Collects every failure before returning. An empty Id with a blank Name returns false
        /// with both messages joined; a set Id with Name "Maize" returns true with an empty string.
        /// </summary>
        public override Tuple<bool, string> IsValid()
        {
            var result = "";
            if (Id == Guid.Empty)
            {
                result += "Invalid CommodityInspectionProperty ref id,";
            }

            if (string.IsNullOrWhiteSpace(Name))
            {
                result += "Invalid CommodityInspectionProperty name";
            }
            if (!string.IsNullOrWhiteSpace(result))
            {
                return Tuple.Create(false, result);
            }
            return Tuple.Create(true, "");
        }


        /// <summary>
        /// The empty ref has Id set to Guid.Empty and Name set to "", so IsValid reports both
        /// failures for it.
        /// </summary>
        protected override void CreatEmptyImpl()
        {
            Id = Guid.Empty;
            Name = "";
        }

        public InspectionParameterType InspectionParameterType { get; set; }

        public string Name { get; set; }
    }

}

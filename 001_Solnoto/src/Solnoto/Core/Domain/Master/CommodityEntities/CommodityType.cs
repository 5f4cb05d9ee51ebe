/*
 * Defines a commodity type master record, identified by its id and name, and converts it into the
 * CommodityTypeRef that Commodity.CommodityType holds.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Master.CommodityEntities
{
    public class CommodityType : MasterEntity<CommodityTypeRef>
    {
        /// <summary>
        /// The parameterless form gives the entity the Guid.Empty id.
        /// </summary>
        public CommodityType() : base(Guid.Empty)
        {
        }

        public CommodityType(Guid id) : base(id)
        {
        }

        public CommodityType(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus status) : base(id, dateCreated, dateLastUpdated, status)
        {
        }
        [Required(ErrorMessage = "Name is a Required Field!")]
        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Only Id and Name go into the reference; Description stays on the entity.
        /// </summary>
        public override CommodityTypeRef GetMasterDataRef()
        {
            return new CommodityTypeRef
                   {
                       Id = Id, 
                       Name = Name
                   };
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.CommodityType; }
        }

        /// <summary>
        /// No checks of its own beyond BasicValidation.
        /// </summary>
        public override ValidationResultInfo Validate()
        {
            var result = this.BasicValidation();
            return result;
        }
    }
}

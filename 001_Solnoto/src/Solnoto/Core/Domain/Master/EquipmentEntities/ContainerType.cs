/*
 * Container kind as master data, holding a name, a tare weight and its usages. Its ref keeps the
 * Id and the tare as a plain decimal.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Master.EquipmentEntities
{
    /// <summary>
    /// A kind of container that commodity is weighed in; its tare is taken off the gross.
    /// </summary>
    public class ContainerType : MasterEntity<ContainerTypeRef>
    {
        /// <summary>
        /// This is the only constructor: the id starts as Guid.Empty and the status as Active.
        /// </summary>
        public ContainerType()
            : base(Guid.Empty)
        {
        }

        public string Name { get; set; }

        public CommodityUnitOfMeasure TareWeight { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<ContainerUsage> ContainerUsages { get; set; }

        public override ContainerTypeRef GetMasterDataRef()
        {
            // A missing TareWeight becomes 0 in the ref. The name is not copied into the ref.
            return new ContainerTypeRef { Id = Id, TareWeight = TareWeight == null ? 0 : TareWeight.Value };
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.ContainerType; }
        }

        public override ValidationResultInfo Validate()
        {
            return this.BasicValidation();
        }
    }
}

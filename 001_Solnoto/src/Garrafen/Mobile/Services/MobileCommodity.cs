/*
 * Flat, storable form of a Commodity for the mobile database, holding the nested commodity type as
 * separate CommodityTypeId and CommodityTypeName fields. Two implicit conversions copy identity,
 * name, description, type, unit of measure, status and both dates between the two shapes, so
 * repositories can move between them by plain assignment or cast.
 */
using System;
using Garrafen.Core.MasterData;
using Garrafen.Core.VehicleLoadingUnloading;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;

namespace Garrafen.Mobile.Services
{
    public class MobileCommodity : MobileEntity
    {
        public MobileCommodity() : base()
        {

        }
       #region Properties
        public String Name { get; set; }
        public String CommodityTypeName{ get; set; }
        public CommodityUnitOfMeasureType UnitOfMeasureType { get; set; }
        public Guid CommodityTypeId { get; set; }
        public String Description { get; set; }
        #endregion

        /// <summary>
        /// This constructor sets only Id and Name; every other field is left to its initializer or
        /// the base constructor.
        /// </summary>
        public MobileCommodity(FieldAquistionDetails commodity)
        {
            Id = commodity.CommodityId;
            Name = commodity.CommodityName;
        }
        /// <summary>
        /// UnitOfMeasureType is copied back here, so a round trip from Commodity keeps it.
        /// </summary>
        public static implicit operator Commodity(MobileCommodity commodity)
            {
                // Status and the two dates move to the underscore-prefixed fields of Commodity,
                // matching the reverse conversion below.
                return new Commodity()
                {
                    Id = commodity.Id,
                    Name = commodity.Name,
                    Description = commodity.Description,
                    CommodityType = new CommodityTypeRef() { Id = commodity.CommodityTypeId, Name = commodity.CommodityTypeName },
                    UnitOfMeasureType = commodity.UnitOfMeasureType,
                    _Status = commodity.Status,
                    _DateLastUpdated = commodity.DateLastUpdated,
                    _DateCreated = commodity.DateCreated

                };
            }
     
            /// <summary>
            /// Only the Id and Name of CommodityType are kept, and converting back builds a new
            /// CommodityTypeRef from just those two values.
            /// </summary>
            public static implicit operator MobileCommodity(Commodity commodity)
            {
                return new MobileCommodity()
                {
                    Id = commodity.Id,
                    Name = commodity.Name,
                    Description = commodity.Description,
                    CommodityTypeId = commodity.CommodityType.Id,
                    CommodityTypeName = commodity.CommodityType.Name,
                    UnitOfMeasureType = commodity.UnitOfMeasureType,
                    Status = commodity._Status,
                    DateCreated = commodity._DateCreated,
                    DateLastUpdated = commodity._DateLastUpdated
                };
            }
    }
}

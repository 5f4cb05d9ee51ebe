/*
 * Holds a commodity grade as a flat row, with implicit conversions to and from the domain
 * CommodityGrade. The domain side nests the commodity id, name and unit of measure in a
 * CommodityRef, which the conversions flatten into three columns and rebuild. Price goes one way
 * only: it is read from the domain's first price entry but never written back, so a grade
 * converted to CommodityGrade carries no prices.
 */
using System;
using System.Linq;
using Garrafen.Core.VehicleLoadingUnloading;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CommodityEntities;

namespace Garrafen.Core.MasterData.Entities
{
    public class MobileCommodityGrade:MobileEntity
    {
        /// <summary>
        /// Fills only id and name from the field acquisition details. Price stays 0, CommodityId
        /// stays Guid.Empty, and the dates and status keep their defaults.
        /// </summary>
        public MobileCommodityGrade(FieldAquistionDetails fa)
        {
            Id = fa.CommodityGradeId;
            Name = fa.CommodityGradeName;
        }

        public MobileCommodityGrade()
        { }

        public string Name { get; set; }
        public int UsageTypeId { get; set; }
        public string Description { get; set; }
        public CommodityUnitOfMeasureType CommodityUnitOfMeasureType { get; set; }
        public string CommodityName { get; set; }
        public decimal Price { get; set; }
        public Guid CommodityId { get; set; }

        public static implicit operator CommodityGrade(MobileCommodityGrade commodityGrade)
        {
            var commodityGradeObject = new CommodityGrade();
            commodityGradeObject.Id = commodityGrade.Id;
            commodityGradeObject.Name = commodityGrade.Name;
            commodityGradeObject.Description = commodityGrade.Description;
            commodityGradeObject.UsageTypeId = commodityGrade.UsageTypeId;
            // A new CommodityRef is built from the three flat commodity columns on every
            // conversion.
            commodityGradeObject.Commodity = new CommodityRef
            {
                Id = commodityGrade.CommodityId,
                Name = commodityGrade.CommodityName,
                UnitOfMeasureType = commodityGrade.CommodityUnitOfMeasureType
            };
            commodityGradeObject._DateCreated = commodityGrade.DateCreated;
            commodityGradeObject._DateLastUpdated = commodityGrade.DateLastUpdated;
            commodityGradeObject._Status = commodityGrade.Status;
            return commodityGradeObject;
        }

        public static implicit operator MobileCommodityGrade(CommodityGrade commodityGrade)
        {
            // Only the first entry of Prices is used. Prices itself must not be null, since
            // FirstOrDefault throws on a null source.
            var commodityGradePrice = commodityGrade.Prices.FirstOrDefault();
            var mobileCommodityGrade = new MobileCommodityGrade();
            mobileCommodityGrade.Id = commodityGrade.Id;
            mobileCommodityGrade.Name = commodityGrade.Name;
            mobileCommodityGrade.Description = commodityGrade.Description;
            mobileCommodityGrade.CommodityId = commodityGrade.Commodity.Id;
            mobileCommodityGrade.CommodityName = commodityGrade.Commodity.Name;
            mobileCommodityGrade.CommodityUnitOfMeasureType = commodityGrade.Commodity.UnitOfMeasureType;
            mobileCommodityGrade.UsageTypeId = commodityGrade.UsageTypeId;
            mobileCommodityGrade.DateCreated = commodityGrade._DateCreated;
            mobileCommodityGrade.DateLastUpdated = commodityGrade._DateLastUpdated;
            mobileCommodityGrade.Status = commodityGrade._Status;
            // With no price entries the grade gets 0, the same value a real zero price would give.
            mobileCommodityGrade.Price = commodityGradePrice?.Price ?? 0;
            return mobileCommodityGrade;

        }
    }
}

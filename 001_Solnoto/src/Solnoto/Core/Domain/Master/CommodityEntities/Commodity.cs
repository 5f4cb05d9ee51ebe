/*
 * Defines the commodity master records: a Commodity with its grade and inspection-property
 * references, and a CommodityGrade that keeps prices per hub. Each entity turns itself into a
 * lightweight reference through GetMasterDataRef and reports its master-data kind through
 * MasterDataType. Validate starts from BasicValidation. Grade prices are changed through
 * AddOrUpdatePrice, DeletePrice and FilterForSpecificHub, which all work on the same Prices list
 * that GetCommodityPrice reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Master.CommodityEntities
{
    public class Commodity : MasterEntity<CommodityRef>
    {
        /// <summary>
        /// The parameterless form uses Guid.Empty as its id and starts with empty grade and
        /// inspection-property lists, so callers can add to them at once.
        /// </summary>
        public Commodity()
            : base(Guid.Empty)
        {
            CommodityGrades = new List<CommodityGradeRef>();
            CommodityInspectionProperty = new List<CommodityInspectionPropertyRef>();
        }

        public Commodity(Guid id)
            : base(id)
        {
            CommodityGrades = new List<CommodityGradeRef>();
            CommodityInspectionProperty = new List<CommodityInspectionPropertyRef>();
        }

        public Commodity(Guid id,
                         DateTime dateCreated,
                         DateTime dateLastUpdated,
                         EntityStatus status)
            : base(id,
                   dateCreated,
                   dateLastUpdated,
                   status)
        {
            CommodityGrades = new List<CommodityGradeRef>();
        }

        /// <summary>
        /// Keeps the caller's list rather than copying it, so later changes through either
        /// reference are shared, and a null argument leaves CommodityGrades null.
        /// </summary>
        public Commodity(Guid id,
                         DateTime dateCreated,
                         DateTime dateLastUpdated,
                         EntityStatus status,
                         IList<CommodityGradeRef> commodityGrades)
            : base(id, dateCreated, dateLastUpdated, status)
        {
            CommodityGrades = commodityGrades;
        }

        public string Name { get; set; }

        public CommodityTypeRef CommodityType { get; set; }

        public CommodityUnitOfMeasureType UnitOfMeasureType { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The setter is internal, so code outside this assembly can only fill or alter the
        /// existing list, not replace it.
        /// </summary>
        public IList<CommodityGradeRef> CommodityGrades { get; internal set; }

        public List<CommodityInspectionPropertyRef> CommodityInspectionProperty { get; set; }

        /// <summary>
        /// The reference carries only Id, Name and UnitOfMeasureType; the type, description and
        /// both lists stay on the entity.
        /// </summary>
        public override CommodityRef GetMasterDataRef()
        {
            return new CommodityRef
            {
                Id = Id,
                Name = Name,
                UnitOfMeasureType = UnitOfMeasureType
            };
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Commodity; }
        }

        public override ValidationResultInfo Validate()
        {
            var result = this.BasicValidation();

            return result;
        }
    }

    /// <summary>
    /// A grade of a commodity with its hub prices; AddOrUpdatePrice keeps one entry per hub, as
    /// judged by the hub ref's Equals, unless Prices is filled some other way.
    /// </summary>
    public class CommodityGrade : MasterEntity<CommodityGradeRef>
    {
        public CommodityGrade() : base(Guid.Empty)
        {
            Prices = new List<CommodityGradePrice>();
        }

        public CommodityGrade(Guid id) : base(id)
        {
            Prices = new List<CommodityGradePrice>();
        }

        public CommodityGrade(Guid id,
                              DateTime dateCreated,
                              DateTime dateLastUpdated,
                              EntityStatus status)
            : base(id,
                   dateCreated,
                   dateLastUpdated,
                   status)
        {
            Prices = new List<CommodityGradePrice>();
        }

        public string Name { get; set; }

        public int UsageTypeId { get; set; }

        public string Description { get; set; }

        public CommodityRef Commodity { get; set; }

        public List<CommodityGradePrice> Prices { get; private set; }

        /// <summary>
        /// Reads Commodity.Id and Commodity.Name, so Commodity must be set first or this throws a
        /// NullReferenceException; the grade's Id fills both Id and CommodityGradeId.
        /// </summary>
        public override CommodityGradeRef GetMasterDataRef()
        {
            return new CommodityGradeRef
            {
                Id = Id,
                CommodityGradeId = Id,
                CommodityGradeName = Name,
                CommodityId = Commodity.Id,
                CommodityName = Commodity.Name
            };
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.CommodityGrade; }
        }

        public override ValidationResultInfo Validate()
        {
            var result = this.BasicValidation();
            // A null list is reported as a validation message rather than being left to fail later
            // in the price methods.
            if(Prices == null)
            {
                result.Results.Add(new ValidationResult("Prices is not initialized"));
            }

            return result;
        }

        public CommodityGradeRef GetCommodityGradeRef()
        {
            return new CommodityGradeRef(Id, Name, Commodity.Id, Commodity.Name);
        }

        /// <summary>
        /// For a hub that already has an entry, only Price and the update time change and the
        /// passed object is dropped; for a new hub the passed object itself is stored, so later
        /// edits to it show in Prices.
        /// </summary>
        public void AddOrUpdatePrice(CommodityGradePrice hubPrice)
        {
            var entry = Prices.FirstOrDefault(u => u.Hub.Equals(hubPrice.Hub));
            if(entry != null)
            {
                entry.Price = hubPrice.Price;
                entry._DateLastUpdated = DateTime.UtcNow;
                return;
            }
            else
            {
                Prices.Add(hubPrice);
                return;
            }
        }

        public decimal GetCommodityPrice(Guid hubId)
        {
            // Matches on hub Id, and SingleOrDefault throws InvalidOperationException if two
            // entries share that Id. Example: with a 12.50 price stored for hub A, asking for hub
            // A gives 12.50 and any other hub gives 0.
            var priceForHub = Prices.SingleOrDefault(gradePrice => Equals(gradePrice.Hub.Id, hubId));

            return priceForHub == null ? 0 : priceForHub.Price;
        }

        public void FilterForSpecificHub(Domain.Master.CostCentreEntities.Hub hub)
        {
            // Removes in place every price whose hub Id differs from the given hub's, leaving only
            // that hub's entries on this instance.
            Prices.RemoveAll(o => o.Hub.Id != hub.Id);
        }

        public void DeletePrice(Master.CommodityEntities.CommodityGradePrice hubPrice)
        {
            // Uses the same hub Equals match as AddOrUpdatePrice, so the entry removed is the
            // stored one, not necessarily the object passed in.
            var entry = Prices.FirstOrDefault(u => u.Hub.Equals(hubPrice.Hub));
            if(entry != null)
            {
                Prices.Remove(entry);
                return;
            }
            // A missing hub entry is an error here, whereas GetCommodityPrice answers 0 for it.
            throw new Exception("Cannot delete price, doesn't exist.");
        }
    }
}

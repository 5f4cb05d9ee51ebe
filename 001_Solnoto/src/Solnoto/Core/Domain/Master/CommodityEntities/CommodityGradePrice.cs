/*
 * Models one grade's price at one hub, and the thin reference that points at such a price. The
 * full constructor stamps creation and update times with the current UTC time. Validate adds the
 * hub reference's own IsValid message to the base results.
 */
using System;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Master.CommodityEntities
{
    public class CommodityGradePrice : MasterEntity<CommodityGradePriceRef>
    {
        /// <summary>
        /// Price starts at the decimal default of 0 and Hub is left for the caller to set.
        /// </summary>
        public CommodityGradePrice()
            : base(new Guid())
        {

        }

        public CommodityGradePrice(Guid id,
                                     CostCentreRef hub,
                                     decimal price)
            : base(id)
        {
            Id = id;
            Hub = hub;
            Price = price;
            // Both times read the current UTC time, so a new price starts with created and
            // last-updated times that match or differ only by the gap between the two calls.
            _DateCreated = DateTime.UtcNow;
            _DateLastUpdated = DateTime.UtcNow;
        }

        public CostCentreRef Hub { get; set; }

        public decimal Price { get; set; }

        public override CommodityGradePriceRef GetMasterDataRef()
        {
            return new CommodityGradePriceRef
            {
                Id = Id
            };
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.CommodityGradePrice; }
        }

        public override ValidationResultInfo Validate()
        {
            var result = this.BasicValidation();

            // Hub must be non-null or this throws; Item1 is the pass flag and Item2 the message
            // that is added on failure.
            var hubIsValid = Hub.IsValid();
            if(!hubIsValid.Item1)
            {
                result.Results.Add(new System.ComponentModel.DataAnnotations.ValidationResult(hubIsValid.Item2));
            }

            return result;
        }
    }

    public class CommodityGradePriceRef : MasterDataRef
    {
        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.CommodityGradePrice; }
        }

        /// <summary>
        /// Builds a message by appending, and any text at all means invalid; here only an empty Id
        /// fails the ref.
        /// </summary>
        public override Tuple<bool, string> IsValid()
        {
            var result = "";
            if(Id == Guid.Empty)
            {
                result += "Invalid purchasing clerk ref id,";
            }
            if(!string.IsNullOrWhiteSpace(result))
            {
                return Tuple.Create(false, result);
            }
            return Tuple.Create(true, "");
        }

        public static CommodityGradePriceRef CreateEmpty()
        {
            return MasterDataRef.CreateEmpty<CommodityGradePriceRef>();
        }

        /// <summary>
        /// The empty form has Id set to Guid.Empty, which IsValid rejects.
        /// </summary>
        protected override void CreatEmptyImpl()
        {
            Id = Guid.Empty;
        }
    }
}

namespace Solnoto.Core.Domain.InventoryEntities
{
    /// <summary>
    /// A quantity of commodity in one unit, compared by value. The empty quantity is zero in the
    /// None unit.
    /// </summary>
    public class CommodityUnitOfMeasure
    {
        public CommodityUnitOfMeasure(CommodityUnitOfMeasureType unitOfMeasure, decimal value)
        {
            UnitOfMeasure = unitOfMeasure;
            Value = value;
        }

        public CommodityUnitOfMeasureType UnitOfMeasure { get; set; }

        public decimal Value { get; set; }

        public static CommodityUnitOfMeasure EmptyCommodityUnitOfMeasure()
        {
            return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.None, 0);
        }

        public bool IsEmpty()
        {
            return UnitOfMeasure == CommodityUnitOfMeasureType.None && Value == 0;
        }

        /// <summary>
        /// The same quantity taken away, in the same unit.
        /// </summary>
        public CommodityUnitOfMeasure Negate()
        {
            return new CommodityUnitOfMeasure(UnitOfMeasure, -Value);
        }

        protected bool Equals(CommodityUnitOfMeasure other)
        {
            return UnitOfMeasure == other.UnitOfMeasure && Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((CommodityUnitOfMeasure) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((int) UnitOfMeasure*397) ^ Value.GetHashCode();
            }
        }
    }
}

/*
 * Value object for the containers on a sourcing document, held as an Entity Framework complex
 * type. The constructor copies the type's id and tare weight, so the object keeps working without
 * a reference to the ContainerType. IsValid returns a pass flag and a message, and Equals and
 * GetHashCode compare all four fields by value.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Solnoto.Core.Domain.Master.EquipmentEntities;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities
{
    [ComplexType]
    public class ContainerInfo
    {

        public ContainerInfo(ContainerType containerType, int noOfContainers, string containerNo)
        {
            ContainerTypeId = containerType.Id;
            ContainerTareValueKilos = containerType.TareWeight.Value;
            ContainerNo = containerNo;
            NoContainers = noOfContainers;
        }

        /// <summary>
        /// Defaults to one container; the type id stays Guid.Empty and ContainerNo stays null.
        /// </summary>
        public ContainerInfo()
        {
            NoContainers = 1;
        }

        public Guid ContainerTypeId { get; set; }
        public decimal ContainerTareValueKilos { get; set; }
        public string ContainerNo { get; set; }
        public int NoContainers { get; set; }

        public bool IsNumberedContainer()
        {
            // A whitespace-only number counts as unnumbered.
            return !string.IsNullOrWhiteSpace(ContainerNo);
        }

        public Tuple<bool,string> IsValid()
        {
            if(ContainerTypeId == Guid.Empty)
                return Tuple.Create(false,"Container must have a valid container type id");

            // A numbered container must have a count of at most one, e.g. ContainerNo "A1" with
            // NoContainers 2 fails.
            if(IsNumberedContainer() && this.NoContainers > 1)
                return Tuple.Create(false, "When construct contains numbered container then can only have one container");

            return Tuple.Create(true, ""); 
        }

        protected bool Equals(ContainerInfo other)
        {
            return ContainerTypeId.Equals(other.ContainerTypeId) && ContainerTareValueKilos == other.ContainerTareValueKilos && string.Equals(ContainerNo, other.ContainerNo) && NoContainers == other.NoContainers;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact runtime types must match, so a subclass instance never equals a base instance.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((ContainerInfo) obj);
        }

        public override int GetHashCode()
        {
            // Overflow wraps instead of throwing while the fields are folded together with the 397
            // multiplier.
            unchecked
            {
                var hashCode = ContainerTypeId.GetHashCode();
                hashCode = (hashCode*397) ^ ContainerTareValueKilos.GetHashCode();
                hashCode = (hashCode*397) ^ (ContainerNo != null ? ContainerNo.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ NoContainers;
                return hashCode;
            }
        }

        public static ContainerInfo CreateEmpty()
        {
            // ContainerNo is an empty string here, not null as in the default constructor, so
            // Equals treats the two objects as different.
            return new ContainerInfo()
            {
                ContainerTypeId = Guid.Empty,
                ContainerTareValueKilos = 0,
                ContainerNo = string.Empty
            };
        }
    }
}

/*
 * Describes a vehicle reference that either points at a looked-up record by Id or carries only a
 * free-text registration number, with TransporterRefType recording which. The two constructors set
 * the kind, and IsValid checks that the Id agrees with that kind. Equality, hashing and the == and
 * != operators all compare the same three properties. [ComplexType] lets Entity Framework store it
 * as columns of the entity that owns it.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Solnoto.Core.Core.Domain.Master.CostCentreEntities
{
    [ComplexType]
    public class TransporterRef
    {
        public TransporterRef() { }

        /// <summary>
        /// Lookup
        /// </summary>
        public TransporterRef(Guid id, string vehicleRegistrationNo)
        {
            Id = id;
            VehicleRegistrationNo = vehicleRegistrationNo;
            // In lookup form the Id is expected to identify a record, so IsValid rejects
            // Guid.Empty here.
            TransporterRefType = TransporterRefType.Lookup;
        }
        /// <summary>
        /// Freetext
        /// </summary>
        public TransporterRef(string vehicleRegistrationNo)
        {
            // Free text has no record behind it, so the Id is forced to Guid.Empty, and IsValid
            // rejects any other Id for this kind.
            Id = Guid.Empty;
            VehicleRegistrationNo = vehicleRegistrationNo;
            TransporterRefType = TransporterRefType.FreeText;
        }

        public Guid Id { get; set; }

        public string VehicleRegistrationNo { get; set; }

        public TransporterRefType TransporterRefType { get; set; }

        /// <summary>
        /// Collects every failed check into one string instead of stopping at the first. For
        /// example, a FreeText ref with an empty registration and a non-empty Id returns false with
        /// both messages joined. Any TransporterRefType value other than the two named ones adds
        /// the "Must define" message.
        /// </summary>
        public Tuple<bool, string> IsValid()
        {
            string ret = "";
            if (string.IsNullOrEmpty(VehicleRegistrationNo))
            {
                ret += "Invalid vehicle registration number";
            }

            if (TransporterRefType == TransporterRefType.FreeText)
            {
                if (Id != Guid.Empty)
                {
                    ret += "Freetext vehicle registration no cannot have an id,";
                }
            }
            else if (TransporterRefType == TransporterRefType.Lookup)
            {
                if (Id == Guid.Empty)
                {
                    ret += "Lookup must have a valid id,";
                }
            }
            else
            {
                ret += "Must define TransporterRefType,";
            }

            // Every message is non-blank, so any appended text means the ref is invalid, and an
            // empty string means all checks passed.
            if (!string.IsNullOrWhiteSpace(ret))
            {
                return Tuple.Create(false, ret);
            }
            return Tuple.Create(true, "");
        }

        /// <summary>
        /// These are placeholder values. The lookup one fails IsValid on both the empty
        /// registration and the empty Id, and the free-text one fails on the registration only.
        /// </summary>
        public static TransporterRef CreateEmptyLookup()
        {
            return new TransporterRef(Guid.Empty, string.Empty);
        }
        public static TransporterRef CreateEmptyFreeText()
        {
            return new TransporterRef(string.Empty);
        }

        protected bool Equals(TransporterRef other)
        {
            // All three properties take part, the same ones hashed in GetHashCode, so equal refs
            // always hash equal.
            return Id.Equals(other.Id) && string.Equals(VehicleRegistrationNo, other.VehicleRegistrationNo) && TransporterRefType == other.TransporterRefType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so an instance of a derived class is never equal to
            // a base TransporterRef.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((TransporterRef)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-xor wrap on overflow instead of throwing.
            unchecked
            {
                var hashCode = Id.GetHashCode();
                hashCode = (hashCode * 397) ^ (VehicleRegistrationNo != null ? VehicleRegistrationNo.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)TransporterRefType;
                return hashCode;
            }
        }

        public static bool operator ==(TransporterRef left, TransporterRef right)
        {
            // Calls the static object.Equals, which gives true for two nulls, false for one null,
            // and otherwise the override above.
            return Equals(left, right);
        }

        public static bool operator !=(TransporterRef left, TransporterRef right)
        {
            return !Equals(left, right);
        }
    }
}

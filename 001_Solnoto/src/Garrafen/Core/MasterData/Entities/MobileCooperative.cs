/*
 * Holds a cooperative as a flat row and converts it to and from the domain Cooperative. The two
 * nested PostalAddress values are spread over eight columns, four per address, and the list of
 * buying centres is stored as one JSON text column. Going to Cooperative, both addresses are
 * always created anew, even when all four of their columns are null. Coming back, both addresses
 * on the source must be non-null.
 */
using System.Collections.Generic;
using Solnoto.Core.Domain.Master.MDValueTypes;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Newtonsoft.Json;

namespace Garrafen.Core.MasterData.Entities
{
    public class MobileCooperative: MobileEntity
    {
        public string Name { get; set; }
        /// <summary>
        /// Neither conversion carries TaxPinNumber, so it is lost when a Cooperative round-trips
        /// through this type.
        /// </summary>
        public string TaxPinNumber { get; set; }
        public string BusinessNo { get; set; }
        public string PhoneNo { get; set; }
        public string Email { get; set; }
        public string PhysicalLineItem1 { get; set; }
        public string PhysicalLineItem2 { get; set; }
        public string PhysicalLineItem3 { get; set; }
        public string PhysicalPostalCode { get; set; }
        public string PostalAddressLineItem1 { get; set; }
        public string PostalAddressLineItem2 { get; set; }
        public string PostalAddressLineItem3 { get; set; }
        public string PostalAddressPostalCode { get; set; }
        /// <summary>
        /// JSON text of Cooperative.BuyingCentres as a list of CooperativeCentre, written by one
        /// conversion and parsed by the other.
        /// </summary>
        public string Centres { get; set; }

        /// <summary>
        /// Each call builds fresh Cooperative, PostalAddress and centre-list objects, so changing
        /// the result does not touch this row.
        /// </summary>
        public static implicit operator Cooperative(MobileCooperative mobileCooperative)
        {
            var result =
                new Cooperative()
                {
                    Id = mobileCooperative.Id,
                    Name = mobileCooperative.Name,
                    BusinessNo = mobileCooperative.BusinessNo,
                    Email = mobileCooperative.Email,
                    PhoneNo = mobileCooperative.PhoneNo,
                    PhysicalAddress = new PostalAddress
                    {
                        LineItem1 = mobileCooperative.PhysicalLineItem1,
                        LineItem2 = mobileCooperative.PhysicalLineItem2,
                        LineItem3 = mobileCooperative.PhysicalLineItem3,
                        PostalCode = mobileCooperative.PhysicalPostalCode
                    },
                    PostalAddress = new PostalAddress
                    {
                        LineItem1 = mobileCooperative.PostalAddressLineItem1,
                        LineItem2 = mobileCooperative.PostalAddressLineItem2,
                        LineItem3 = mobileCooperative.PostalAddressLineItem3,
                        PostalCode = mobileCooperative.PostalAddressPostalCode
                    },
                    _DateCreated = mobileCooperative.DateCreated,
                    _DateLastUpdated = mobileCooperative.DateLastUpdated,
                    _Status = mobileCooperative.Status,
                    BuyingCentres = JsonConvert.DeserializeObject<List<CooperativeCentre>>(mobileCooperative.Centres)
                };

            return result;
        }

        /// <summary>
        /// Reads PhysicalAddress and PostalAddress without null checks, so a Cooperative lacking
        /// either one throws a NullReferenceException.
        /// </summary>
        public static implicit operator MobileCooperative(Cooperative cooperative)
        {
            // Json.NET serializes Centres from BuyingCentres. A null list becomes the text null,
            // which the opposite conversion turns back into a null list.
            var result =
                new MobileCooperative()
                {
                    Id = cooperative.Id,
                    Name = cooperative.Name,
                    BusinessNo = cooperative.BusinessNo,
                    Email = cooperative.Email,
                    PhoneNo = cooperative.PhoneNo,
                    PhysicalLineItem1 = cooperative.PhysicalAddress.LineItem1,
                    PhysicalLineItem2 = cooperative.PhysicalAddress.LineItem2,
                    PhysicalLineItem3 = cooperative.PhysicalAddress.LineItem3,
                    PhysicalPostalCode = cooperative.PhysicalAddress.PostalCode,
                    PostalAddressLineItem1 = cooperative.PostalAddress.LineItem1,
                    PostalAddressLineItem2 = cooperative.PostalAddress.LineItem2,
                    PostalAddressLineItem3 = cooperative.PostalAddress.LineItem3,
                    PostalAddressPostalCode = cooperative.PostalAddress.PostalCode,
                    DateCreated = cooperative._DateCreated,
                    DateLastUpdated = cooperative._DateLastUpdated,
                    Status = cooperative._Status,
                    Centres = JsonConvert.SerializeObject(cooperative.BuyingCentres)
                };

            return result;
        }
    }
}

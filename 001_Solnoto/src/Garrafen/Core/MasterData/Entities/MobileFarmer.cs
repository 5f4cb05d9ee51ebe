/*
 * Holds a farmer as a flat row for the handheld store, plus MobileFarmerCentre, a flat row linking
 * one farmer to one centre. MobileFarmer flattens the domain PersonalDetails and both
 * PostalAddress values into prefixed columns and rebuilds them when converted back to Farmer.
 * Buying centres travel only toward the domain: the ignored BuyingCentres list is handed to Farmer
 * as is, while converting a Farmer back never fills it. The Centres text column is used by neither
 * conversion. MobileFarmerCentre stores the farmer and centre refs as id-and-name pairs and turns
 * them back into FarmerRef and CentreRef.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.MDValueTypes;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Newtonsoft.Json;
using SQLite.Net.Attributes;

namespace Garrafen.Core.MasterData.Entities
{
    public class MobileFarmer: MobileEntity
    {
        /// <summary>
        /// Each PersonalDetails field gets one of these prefixed columns, and the conversions below
        /// map each column to its nested property.
        /// </summary>
        public string PersonalDetailsFirstName { get; set; }
        public string PersonalDetailsMiddleName { get; set; }
        public string PersonalDetailsSurname { get; set; }
        public string PersonalDetailsNationalIdNumber { get; set; }
        public MaritalStatas PersonalDetailsMaritalStatus { get; set; }
        public DateTime PersonalDetailsDateOfBirth { get; set; }
        /// <summary>
        /// Maps to PersonalDetails.BusinessNo in both conversions, not to a property named for a
        /// tax pin.
        /// </summary>
        public string PersonalDetailsTaxPin { get; set; }
        public string PersonalDetailsMobileNo { get; set; }
        public string PersonalDetailsEmail { get; set; }
        public string Code { get; set; }
        public string PhysicalLineItem1 { get; set; }
        public string PhysicalLineItem2 { get; set; }
        public string PhysicalLineItem3 { get; set; }
        public string PhysicalPostalCode { get; set; }
        public string PostalAddressLineItem1 { get; set; }
        public string PostalAddressLineItem2 { get; set; }
        public string PostalAddressLineItem3 { get; set; }
        public string PostalAddressPostalCode { get; set; }
        /// <summary>
        /// Neither conversion reads or writes this column.
        /// </summary>
        public string Centres { get; set; }

        /// <summary>
        /// The centres a farmer added on the handheld delivers at; not a column.
        /// </summary>
        [Ignore]
        public List<FarmerCentre> BuyingCentres { get; set; }

        /// <summary>
        /// Joins first name and surname with one space and leaves out the middle name. First name
        /// "Jo", middle "K" and surname "Ray" give "Jo Ray"; an empty first name leaves a leading
        /// space.
        /// </summary>
        public string FullName => $"{PersonalDetailsFirstName} {PersonalDetailsSurname}";

        /// <summary>
        /// SQL text that reads every MobileFarmer row, with no status filter.
        /// </summary>
        public static string Farmers => "SELECT * FROM MobileFarmer";

        /// <summary>
        /// Passes the same BuyingCentres list reference to the Farmer, so adding to one list shows
        /// in the other. The nested PersonalDetails and addresses, by contrast, are new objects.
        /// </summary>
        public static implicit operator Farmer(MobileFarmer mobileFarmer)
        {
            var result =
                new Farmer()
                {
                    Id = mobileFarmer.Id,
                    PersonalDetails = new PersonalDetails
                    {
                        FirstName = mobileFarmer.PersonalDetailsFirstName,
                        MiddleName = mobileFarmer.PersonalDetailsMiddleName,
                        Surname = mobileFarmer.PersonalDetailsSurname,
                        NationalIdNumber = mobileFarmer.PersonalDetailsNationalIdNumber,
                        MaritalStatus = mobileFarmer.PersonalDetailsMaritalStatus,
                        DateOfBirth = mobileFarmer.PersonalDetailsDateOfBirth,
                        BusinessNo = mobileFarmer.PersonalDetailsTaxPin,
                        MobileNo = mobileFarmer.PersonalDetailsMobileNo,
                        Email = mobileFarmer.PersonalDetailsEmail
                    },
                    PhysicalAddress = new PostalAddress
                    {
                        LineItem1 = mobileFarmer.PhysicalLineItem1,
                        LineItem2 = mobileFarmer.PhysicalLineItem2,
                        LineItem3 = mobileFarmer.PhysicalLineItem3,
                        PostalCode = mobileFarmer.PhysicalPostalCode
                    },
                    PostalAddress = new PostalAddress
                    {
                        LineItem1 = mobileFarmer.PostalAddressLineItem1,
                        LineItem2 = mobileFarmer.PostalAddressLineItem2,
                        LineItem3 = mobileFarmer.PostalAddressLineItem3,
                        PostalCode = mobileFarmer.PostalAddressPostalCode
                    },
                    _DateCreated = mobileFarmer.DateCreated,
                    _DateLastUpdated = mobileFarmer.DateLastUpdated,
                    _Status = mobileFarmer.Status,
                    Code = mobileFarmer.Code,
                    BuyingCentres = mobileFarmer.BuyingCentres
                };

            return result;
        }

        /// <summary>
        /// Requires PersonalDetails, PhysicalAddress and PostalAddress to be non-null on the
        /// Farmer. BuyingCentres and Centres are left unset, so the result's BuyingCentres is null.
        /// </summary>
        public static implicit operator MobileFarmer(Farmer farmer)
        {
            var result =
                new MobileFarmer()
                {
                    Id = farmer.Id,
                    PersonalDetailsFirstName = farmer.PersonalDetails.FirstName,
                    PersonalDetailsMiddleName = farmer.PersonalDetails.MiddleName,
                    PersonalDetailsSurname = farmer.PersonalDetails.Surname,
                    PersonalDetailsNationalIdNumber = farmer.PersonalDetails.NationalIdNumber,
                    PersonalDetailsMaritalStatus = farmer.PersonalDetails.MaritalStatus,
                    PersonalDetailsDateOfBirth = farmer.PersonalDetails.DateOfBirth,
                    PersonalDetailsTaxPin = farmer.PersonalDetails.BusinessNo,
                    PersonalDetailsMobileNo = farmer.PersonalDetails.MobileNo,
                    PersonalDetailsEmail = farmer.PersonalDetails.Email,
                    DateCreated = farmer._DateCreated,
                    DateLastUpdated = farmer._DateLastUpdated,
                    PhysicalLineItem1 = farmer.PhysicalAddress.LineItem1,
                    PhysicalLineItem2 = farmer.PhysicalAddress.LineItem2,
                    PhysicalLineItem3 = farmer.PhysicalAddress.LineItem3,
                    PhysicalPostalCode = farmer.PhysicalAddress.PostalCode,
                    PostalAddressLineItem1 = farmer.PostalAddress.LineItem1,
                    PostalAddressLineItem2 = farmer.PostalAddress.LineItem2,
                    PostalAddressLineItem3 = farmer.PostalAddress.LineItem3,
                    PostalAddressPostalCode = farmer.PostalAddress.PostalCode,
                    Status = farmer._Status,
                    Code = farmer.Code
                };

            return result;
        }
    }

    /// <summary>
    /// One farmer-centre link as a flat row: the link's own id plus the id and name of each side.
    /// It does not derive from MobileEntity and declares no dates or status of its own.
    /// </summary>
    public class MobileFarmerCentre
    {
        /// <summary>
        /// Id is the primary key, stored in a column named Id.
        /// </summary>
        [PrimaryKey]
        [Column("Id")]
        public Guid Id { get; set; }
        public string CentreName { get; set; }
        public Guid CentreId { get; set; }
        public string FarmerName { get; set; }
        public Guid FarmerId { get; set; }
        /// <summary>
        /// Both the Centre and Farmer refs on the source link must be non-null. Only their ids and
        /// names are kept.
        /// </summary>
        public static implicit operator MobileFarmerCentre(FarmerCentre clerkRoute)
        {
            return new MobileFarmerCentre
            {
                Id = clerkRoute.Id,
                CentreId = clerkRoute.Centre.Id,
                CentreName = clerkRoute.Centre.Name,
                FarmerId = clerkRoute.Farmer.Id,
                FarmerName = clerkRoute.Farmer.Name
            };
        }

        /// <summary>
        /// Builds new FarmerRef and CentreRef objects that hold just the stored id and name.
        /// </summary>
        public static implicit operator FarmerCentre(MobileFarmerCentre clerkRoute)
        {
            return new FarmerCentre()
            {
                Id = clerkRoute.Id,
                Farmer = new FarmerRef()
                {
                    Id = clerkRoute.FarmerId,
                    Name = clerkRoute.FarmerName
                },
                Centre = new CentreRef()
                {
                    Id = clerkRoute.CentreId,
                    Name = clerkRoute.CentreName
                }
            };
        }
    }
}

/*
 * Holds farmer rows read from the local SQL store and builds the SQL text that fills them. One
 * query returns the active farmers at a centre, a second narrows them by a search string, and a
 * third sums acquisition weights per farmer for a centre. Column aliases in each query match the
 * property names, so rows map onto this class.
 */
using System;

namespace Garrafen.Core.Farmers
{
    public class FarmerDetails
    {
        public string FirstName { get; set; }
        public string Surname { get; set; }
        public Guid Id { get; set; }
        /// <summary>
        /// Joins the two names with one space, so a FirstName "A" and a null Surname give "A ".
        /// </summary>
        public string FullName { get { return string.Format("{0} {1}", FirstName, Surname); } }
        public string Code { get; set; }

        public decimal Gross { get; set; }
        public decimal Tare { get; set; }
        /// <summary>
        /// Derived on each read; for example, Gross 120 and Tare 20 give Net 100.
        /// </summary>
        public decimal Net { get { return Gross - Tare; } }


        public static string GetAllFarmersForCentre(Guid id)
        {
            // Distinct collapses repeated links between the same farmer and centre, and only
            // farmers with Status 1 are kept.
            return string.Format(@"Select Distinct MobileFarmerCentre.FarmerId as  Id, PersonalDetailsFirstName as FirstName, 
                               Code,PersonalDetailsSurname as Surname
                          FROM 
                               MobileFarmerCentre
                          Inner Join
                               MobileFarmer on MobileFarmerCentre.FarmerId = MobileFarmer.Id
                          Where
                               MobileFarmerCentre.CentreId= '{0}' and MobileFarmer.Status = 1
                         
                          Order By
                                FirstName",
                                id);
        }


        
        public static string GetWeightsForFarmers(Guid centreId)
        {
            // Sums gross and tare over every line item of the centre's acquisitions, giving one
            // row per FarmerId.
            return string.Format(@"   Select FarmerCode as Code, FarmerId as Id , FarmerName as FirstName , CentreName, sum(GrossWeight) as Gross, sum(TareWeight ) as Tare
                FROM
                    FieldAcquisitionData
                Inner Join
					FieldAcquisitionDataLineItem On FieldAcquisitionDataLineItem.FieldAcquisitionDataId = FieldAcquisitionData.Id					
                Where 
					CentreId = '{0}'
                group by 
					FarmerId 
				Order by 
					FarmerName", centreId);
        }

        public static string GetAllFarmersForCentre(Guid id, string query)
        {
            // Doubling single quotes keeps the value inside its SQL literal, so a'b becomes a''b.
            // The characters % and _ are left as LIKE wildcards. A null query formats as empty,
            // giving '%%', which matches every non-null value.
            var escapedQuery = query == null ? null : query.Replace("'", "''");
            return string.Format(@"Select Distinct MobileFarmerCentre.FarmerId as  Id, PersonalDetailsFirstName as FirstName, 
                               Code,PersonalDetailsSurname as Surname
                          FROM 
                               MobileFarmerCentre
                          Inner Join
                               MobileFarmer on MobileFarmerCentre.FarmerId = MobileFarmer.Id
                          Where
                               MobileFarmerCentre.CentreId= '{0}'
                          AND  
                                 MobileFarmer.Status = 1
                          AND 
                              ( (LOWER(PersonalDetailsFirstName) LIKE ('%{1}%')) OR (LOWER(Code ) LIKE ('%{2}%'))
                                     OR (LOWER(PersonalDetailsSurname) LIKE ('%{3}%' )))
                         
                          Order By

                                FirstName", id, escapedQuery, escapedQuery, escapedQuery);
        }
    }
}

/*
 * Builds SQL query strings that return one row per centre and defines CentreDetails as the shape
 * those rows take, with column aliases matching the property names Id, Name, Count and TareWeight.
 * Count holds the number of active farmers in the route queries and a summed gross weight in the
 * purchase queries, so NetWeight is only a weight for the purchase queries. No method here runs a
 * query; each one only returns its text.
 */
using System;

namespace Garrafen.Core.Centre
{
    public class CentreDetails
    {
        public Guid Id { get; set; }
       
        public string Name { get; set; }
        
        public double Count { get; set; }
        public double TareWeight { get; set; }
        /// <summary>
        /// This subtracts the summed tare from Count; for example, a Count of 120.5 and a
        /// TareWeight of 4.5 give 116.
        /// </summary>
        public double NetWeight
        {
            get { return Count-TareWeight; }
        }

        /// <summary>
        /// This counts farmers with Status 1 for each centre on the given route. The Guid is
        /// formatted into a quoted literal, and the grouping on CentreId gives each centre one row.
        /// </summary>
        public static string GetCentresForRoute(Guid id)
        {
          return  string.Format(@"Select MobileFarmerCentre.CentreId as Id,  MobileCentre.Name as Name, Count(FarmerId) as Count
                          FROM
                               MobileFarmerCentre
                          Inner Join
                               MobileCentre on MobileFarmerCentre.CentreId = MobileCentre.Id
                          Inner Join
                               MobileFarmer on MobileFarmerCentre.FarmerId = MobileFarmer.Id
                          Where
                               MobileCentre.RouteId= '{0}' and MobileFarmer.Status = 1
                          Group By
                               MobileFarmerCentre.CentreId
                          Order By

               
                                Name", id);
        }

        public static string GetCentreWeightsForPurchases()
        {
            // Midnight of the current local day is taken as a tick count. The query keeps only
            // rows whose DateCreated is greater than that number, so only today's acquisitions are
            // summed per centre.
            var offsettedDay = (DateTime.Today).Ticks;
    
            return string.Format( @"Select 
                         CentreId as Id, CentreName as Name ,Sum(GrossWeight) as Count, sum(TareWeight) as TareWeight
                     FROM
                         FieldAcquisitionData
                    Inner Join
                         FieldAcquisitionDataLineItem 
                    On 
                         FieldAcquisitionDataLineItem.FieldAcquisitionDataId = FieldAcquisitionData.Id
					Where 
			            DateCreated > {0}		
					Group by 
                        CentreId    
                    Order By
                          CentreName",offsettedDay);
        }
        /// <summary>
        /// This returns the same sums as the parameterless overload above, but with no date filter,
        /// so every stored acquisition row is included.
        /// </summary>
        public static string GetCentreWeightsForRoutePurchases()
        {
           

            return @"Select 
                         CentreId as Id, CentreName as Name ,Sum(GrossWeight) as Count, sum(TareWeight) as TareWeight
                     FROM
                         FieldAcquisitionData
                    Inner Join
                         FieldAcquisitionDataLineItem 
                    On 
                         FieldAcquisitionDataLineItem.FieldAcquisitionDataId = FieldAcquisitionData.Id
					Group by
					    CentreId
                Order By
                    CentreName";
        }


        /// <summary>
        /// This sums entry weight and tare per centre for one route. Entries are joined to
        /// MobileCentre through the WHERE condition rather than an explicit JOIN.
        /// </summary>
        public static string GetCentreWeightsForPurchases(Guid routeid)
        {
            return string.Format(@"Select distinct MobileAcquisitionTransactionEntry.CentreId as Id,  MobileCentre.Name as Name, Sum(MobileAcquisitionTransactionEntry.Weight) as Count ,Sum(MobileAcquisitionTransactionEntry.TareWeight) as TareWeight
                          FROM
							    MobileAcquisitionTransactionEntry ,MobileCentre
						  Where
                                MobileAcquisitionTransactionEntry.CentreId = MobileCentre.Id
						  AND
                               MobileAcquisitionTransactionEntry.RouteId= '{0}'
                         Group By
                               MobileAcquisitionTransactionEntry.CentreId
                          Order By Name",routeid);
        }

        public static string GetCentresForRoute(Guid id,string query)
        {
            // Doubling single quotes keeps a name such as o'neil, which becomes o''neil, inside
            // the SQL literal. A null query becomes empty, which gives LIKE '%%' and so matches
            // every centre name on the route.
            var safeQuery = (query ?? string.Empty).Replace("'", "''");
            return string.Format(@"Select MobileFarmerCentre.CentreId as Id,  MobileCentre.Name as Name, Count(FarmerId) as Count
                          FROM
                               MobileFarmerCentre
                          Inner Join
                               MobileCentre on MobileFarmerCentre.CentreId = MobileCentre.Id
                          Inner Join
                               MobileFarmer on MobileFarmerCentre.FarmerId = MobileFarmer.Id
                          Where
                               MobileCentre.RouteId= '{0}' and MobileFarmer.Status = 1
                          AND
                              LOWER(MobileCentre.Name ) LIKE ('%{1}%')
                          Group By
                               MobileFarmerCentre.CentreId
                          Order By
                                Name", id,safeQuery);
        }
    }
}

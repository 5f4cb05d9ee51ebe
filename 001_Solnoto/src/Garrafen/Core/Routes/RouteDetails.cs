/*
 * Holds one row of a route listing (an id, a name and a numeric count) and builds the SQL text
 * that fills such rows. Each static member returns query text with its values formatted in,
 * grouped by route. Free-text search terms have their single quotes doubled before they go inside
 * a LIKE pattern. Depending on the query, the count is a number of farmers, a number of centres or
 * a summed net weight, and the double type can hold each of these.
 */
using System;

namespace Garrafen.Core.Routes
{
    public class RouteDetails
    {
        public Guid Id { set; get; }

        public string Name { set; get; }

        /// <summary>
        /// Filled from the Count alias of whichever query produced the row.
        /// </summary>
        public double Count { set; get; }

        public static String SearchRoutes(Guid purchasingClerkId, string query)
        {
            // A null query becomes empty text, and each single quote is doubled, so a term such as
            // a'b becomes a''b inside the SQL literal.
            var safeQuery = (query ?? string.Empty).Replace("'", "''");
            return string.Format(@"Select MobilePurchasingClerkRoute.RouteId as Id,  MobilePurchasingClerkRoute.RouteName as Name, Count(FarmerId) as Count
                          FROM
                               MobileFarmerCentre
                          Inner Join
                               MobileCentre on MobileFarmerCentre.CentreId = MobileCentre.Id

                          Inner Join

                              MobilePurchasingClerkRoute on MobilePurchasingClerkRoute.RouteId = MobileCentre.RouteId
                          Inner Join
                               MobileFarmer on MobileFarmerCentre.FarmerId = MobileFarmer.Id
                          Where
                               MobileCentre.RouteId= '{0}' and MobileFarmer.Status = 1

                          Where

                              PurchasingClerkId = '{1}'
                          AND
                               MobilePurchasingClerkRoute.RouteName  LIKE '%{0}%'

                          Group By
                               MobileCentre.RouteId
                          Order By
                                Name",safeQuery, purchasingClerkId);
        }

        public static String GetAllRoutes(Guid purchasingClerkId)
        {
            // Counts centres per route for the routes assigned to the given clerk; because of the
            // inner join, a route with no centre does not appear.
            return string.Format(@"Select MobilePurchasingClerkRoute.RouteId as Id,  MobilePurchasingClerkRoute.RouteName as Name, Count(MobileCentre.id) as Count
                          FROM
						    MobileCentre
                          INNER JOIN
                            MobilePurchasingClerkRoute on 		
                                   MobilePurchasingClerkRoute.RouteId = MobileCentre.RouteId
					      WHERE  
                                  MobilePurchasingClerkRoute.PurchasingClerkId ='{0}'
					      GROUP BY 
                                  MobilePurchasingClerkRoute.RouteId  
                    
                          Order By
                                Name", purchasingClerkId);
        }

        public static String GetSearchedRoutes(Guid purchasingClerkId,string query)
        {
            // Same escaping as in SearchRoutes: null becomes empty and single quotes are doubled.
            var safeQuery = (query ?? string.Empty).Replace("'", "''");
            // Filters like GetAllRoutes but keeps only route names containing the term; an empty
            // term makes the pattern %% and matches every name.
            return string.Format(@"Select MobilePurchasingClerkRoute.RouteId as Id,  MobilePurchasingClerkRoute.RouteName as Name, Count(MobileCentre.id) as Count
                          FROM
						    MobileCentre
                          INNER JOIN
                            MobilePurchasingClerkRoute on 		
                                   MobilePurchasingClerkRoute.RouteId =MobileCentre.RouteId
					      WHERE  
                                  MobilePurchasingClerkRoute.PurchasingClerkId ='{0}' 
                          AND     MobilePurchasingClerkRoute.RouteName LIKE '%{1}%'
					      GROUP BY 
                                  MobilePurchasingClerkRoute.RouteId  
            
                          Order By
                                Name", purchasingClerkId, safeQuery);
        }

        /// <summary>
        /// Rebuilt on each read, so the cutoff is always midnight of the day of the call.
        /// </summary>
        public static string GetAllRoutesWithDispatch
        {
            get
            {
                // Sums net weight per route over rows stamped after today's midnight in ticks and
                // orders ascending by that sum, so Count here is a weight.
                return string.Format(@"Select RouteId as Id,  RouteName as Name, SUM(NetWeight) as Count
                          FROM
                               AgregateDispatchSummary 
                          Where TimeStamp > {0}
                         Group By
                               RouteId
                          Order By
                               Count", DateTime.Today.Date.Ticks);
            }
        }
    }
}

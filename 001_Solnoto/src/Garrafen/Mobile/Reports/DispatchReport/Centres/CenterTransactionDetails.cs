/*
 * Builds SQLite query text for the dispatch report's per-centre list. Each query sums Totalweight
 * from DispatchSummary per CentreId and orders by CenterName, with columns named CentreId,
 * CenterName and Weight like this class's properties. A non-default date limits rows to that one
 * calendar day, and the search variant also keeps only names that contain the given text.
 */
using System;

namespace Garrafen.Mobile.Reports.DispatchReport.Centres
{
    public class CenterTransactionDetails
    {
        public Guid CentreId { get; set; }
        public string CenterName { get; set; }
        public decimal Weight { get; set; }

        public static string GetDispatchCentresBySearch(DateTime date = new DateTime(), string srch = "")
        {
            // A null search becomes empty, which turns the pattern into '%%' and keeps every
            // non-null name. Each single quote is doubled so it stays inside the quoted LIKE
            // literal: O'Neil becomes O''Neil.
            srch = (srch ?? "").Replace("'", "''");

            // The default DateTime means no day was picked, so the unfiltered query below is
            // returned.
            if (date != default(DateTime))
            {
                // The window runs from midnight of the given day to the next midnight, compared as
                // Ticks values. Any time of day gives the same window: 5 March 14:30 yields 5
                // March 00:00 to 6 March 00:00.
                return string.Format(@"SELECT  CentreId,CenterName, sum(Totalweight) as Weight 
                    FROM 
                         DispatchSummary
                  
                  WHERE
                        CenterName  LIKE '%{2}%'
                  AND
                        TimeStamp >= {0} AND TimeStamp <= {1}
                  GROUP BY
                         DispatchSummary.CentreId 
                  ORDER BY 
                         CenterName", date.Date.Ticks, date.Date.AddDays(1).Ticks,srch);
            }

            return string.Format(@"SELECT  CentreId,CenterName, sum(Totalweight) as Weight 
                    FROM 
                         DispatchSummary
                    WHERE
                        CenterName  LIKE '%{0}%'
                  
                    GROUP BY
                         DispatchSummary.CentreId 
                     ORDER BY 
                         CenterName",srch);
        }

        /// <summary>
        /// Same grouping and day window as the search variant, but with no name filter.
        /// </summary>
        public static string GetDispatchCentres(DateTime date = new DateTime())
        {
            if (date != default(DateTime))
            {
                return string.Format(@"SELECT  CentreId,CenterName, sum(Totalweight) as Weight 
                    FROM 
                         DispatchSummary
                  
                  WHERE
                        TimeStamp >= {0} AND TimeStamp <= {1}
                  GROUP BY
                         DispatchSummary.CentreId 
                  ORDER BY 
                         CenterName", date.Date.Ticks, date.Date.AddDays(1).Ticks);
            }

            return @"SELECT  CentreId,CenterName, sum(Totalweight) as Weight 
                    FROM 
                         DispatchSummary
                  
                    GROUP BY
                         DispatchSummary.CentreId 
                     ORDER BY 
                         CenterName";

        }
    }
}

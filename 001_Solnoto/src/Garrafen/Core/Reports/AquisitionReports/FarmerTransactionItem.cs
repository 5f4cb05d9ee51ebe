/*
 * Holds one farmer's weighed totals per field acquisition and builds the SQL query that fills
 * them. Both query forms join FieldAcquisitionData to its line items on FieldAcquisitionDataId,
 * keep the rows for one farmer and group by FieldAcquisitionId. Each group's summed GrossWeight
 * becomes Weight and its summed TareWeight becomes ContainerTypeWeight, and NetWeight is derived
 * from the two.
 */
using System;

namespace Garrafen.Core.Reports.AquisitionReports
{
    public class FarmerTransactionItem
    {
        public Guid FieldAcquisitionId { get; set; }
        public Guid Id { get; set; }
        public string TransactionReference { get; set; }
        public decimal Weight { get; set; }
        public decimal ContainerTypeWeight { get; set; }
        /// <summary>
        /// Computed on every read and not stored; for example Weight 120 and ContainerTypeWeight 8
        /// give 112.
        /// </summary>
        public decimal NetWeight { get { return Weight - ContainerTypeWeight; } }

           

        /// <summary>
        /// Leaving date at its default (DateTime.MinValue) selects every transaction of the farmer;
        /// any other value keeps only that one day.
        /// </summary>
        public static string QueryForTrasnactions(Guid id, DateTime date = new DateTime())
        {
            if (date == new DateTime())
                return string.Format(@"SELECT Distinct FieldAcquisitionId,FieldAcquisitionData.Id as Id, TransactionReference ,sum(TareWeight) as ContainerTypeWeight, SUM(GrossWeight) as Weight
                  FROM
                    FieldAcquisitionData
                 Inner Join
					FieldAcquisitionDataLineItem On FieldAcquisitionDataLineItem.FieldAcquisitionDataId = FieldAcquisitionData.Id				
                  WHERE
                      FarmerId ='{0}'
                  GROUP BY
                         FieldAcquisitionId 
                ORDER BY 
                         Weight", id);

            // The day's bounds are tick counts of midnight on date and of the next midnight, both
            // inclusive. This form does not select the Id column.
            return string.Format(@"SELECT Distinct FieldAcquisitionId, TransactionReference ,sum(TareWeight) as ContainerTypeWeight, SUM(GrossWeight) as Weight
                  FROM
                    FieldAcquisitionData
                 Inner Join
					FieldAcquisitionDataLineItem On FieldAcquisitionDataLineItem.FieldAcquisitionDataId = FieldAcquisitionData.Id				
                  WHERE
                      FarmerId ='{0}' 
				  And 
			         DateCreated >= {1} and DateCreated <= {2}	  
                  GROUP BY
                         FieldAcquisitionId 
                ORDER BY 
                         Weight		
					", id, date.Date.Ticks, date.Date.AddDays(1).Ticks);
        }


    }

}

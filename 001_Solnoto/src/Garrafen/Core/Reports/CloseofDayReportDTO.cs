/*
 * Defines the report DTOs and builds the close-of-day report. GetCloseOFDayCentreWeightsForFarmers
 * gives the SQL for one row per farmer at a centre. GenerateForCloseOFDay turns a list of
 * CloseOfDayPurchaseDispatchItem rows into CloseofDayLineITem lines inside a CloseOfDayRportDto,
 * which CloseOfDayReceiptReportPrint then prints. BaseReportDto holds header fields shared by
 * report DTOs, and DispatchReportDto derives from it.
 */
using Garrafen.Core.TransactionalOptimisation.FieldAcquisition;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using Solnoto.Core.Utility;
using Solnoto.Mobile.Core.Reports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garrafen.Core.Reports
{
    public class CommodityLine
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public double Quantity { get; set; }
        public string Type { get; set; }
    }
    /// <summary>
    /// Shared header fields of printed reports; DispatchReportDto inherits them.
    /// </summary>
    public class BaseReportDto
    {
        public string PurchasingClerk { get; set; }
        public DateTime DocumentDate { get; set; }
        public string CentreName { get; set; }
        public string Signature { get; set; }
        public string FactoryName { get; set; }
        public DateTime TimeStamp { get; set; }
        public string TransactionNumber { get; set; }
        public string CompanyName { get; set; }
        public bool IsReprint { get; set; }
        public bool IsBriteza { get; set; }
        public decimal NetWeight { get; set; }
        public decimal GrossWeight { get; set; }
    }

    /// <summary>
    /// One printed close-of-day line. Code holds a farmer code or a vehicle registration, depending
    /// on the report type.
    /// </summary>
    public class CloseofDayLineITem
    {
        public string Name { get; set; }
        public decimal Weight { get; set; }
        public decimal MonthToDateWeight { get; set; }
        public string Code { get; set; }
    }
    public class CloseOfDayPurchaseDispatchItem
    {
        public string FarmerName { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// GenerateForCloseOFDay reads this field, not NetWeight, as the line weight.
        /// </summary>
        public decimal weight { get; set; }
        public decimal TareWeight { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal NetWeight{get { return GrossWeight - TareWeight; }}

        public decimal MonthToDateweight { get; set; }
        public string FarmerMobile { get; set; }
        public string CenterName { get; set; }
        public string PurchasingClerk { get; set; }
        /// <summary>
        /// Sums gross and tare over the centre's line items created after today's local midnight
        /// (strictly later), giving one row per farmer ordered by farmer name.
        /// </summary>
        public static string GetCloseOFDayCentreWeightsForFarmers(Guid centreId)
        {
            var todaysDate = DateTime.Today.Ticks;
            return string.Format(@"select 
                             FarmerCode as Code,  FarmerId ,
                             FarmerName, CentreName as CenterName, sum(GrossWeight) as GrossWeight, sum(TareWeight) as TareWeight 
                     FROM
                         FieldAcquisitionData
                    Inner Join
                         FieldAcquisitionDataLineItem 
                    On 
                         FieldAcquisitionDataLineItem.FieldAcquisitionDataId = FieldAcquisitionData.Id
					Where 
			            DateCreated > {0}	and CentreId = '{1}'
                      group by
                              FarmerId
                      Order by
                             FarmerName", todaysDate, centreId );
        }

    }

    

    public class CloseOfDayRportDto
    {

        /// <summary>
        /// The line list starts empty so that GenerateForCloseOFDay can Add to it at once.
        /// </summary>
        public CloseOfDayRportDto()
        {
            this.CloseofDayLine = new List<CloseofDayLineITem>();
        }

        public List<CloseofDayLineITem> CloseofDayLine { get; set; }

        public string Purchasingclerk { get; set; }
        public string Name { get; set; }

        public string Date { get; set; }
        public string CenterName { get; set; }
        
        /// <summary>
        /// Sum of the lines' MonthToDateWeight, set by GenerateForCloseOFDay.
        /// </summary>
        public decimal MonthToDate { get; set; }

        public ReportType ReportType { get; set; }

        /// <summary>
        /// Rows with a farmer name become farmer lines and the others become centre lines. The
        /// function then totals month-to-date and takes the clerk and centre from the first row.
        /// </summary>
        public static CloseOfDayRportDto GenerateForCloseOFDay(List<CloseOfDayPurchaseDispatchItem> documents, ReportType reportType, DateTime? day = null)
        {
            var report = new CloseOfDayRportDto();

            documents.ForEach(i =>
            {

                // A row without a farmer name is a centre row. Its Code is the farmer code for a
                // purchase report and FarmerMobile for any other type, and it gets no
                // month-to-date weight.
                if(string.IsNullOrEmpty(i.FarmerName))
                {
                    var line = new CloseofDayLineITem { Name = i.CenterName,Code = reportType == ReportType.CloseOfDayPurchaseReport? i.Code : i.FarmerMobile, Weight = i.weight, };
                    report.CloseofDayLine.Add(line);
                    return;
                }

                // Farmer rows carry their month-to-date weight, and that weight feeds the
                // MonthToDate total below.
                var linev2 = new CloseofDayLineITem { Name = i.FarmerName, Code = i.Code, Weight = i.weight, MonthToDateWeight = i.MonthToDateweight };
                report.CloseofDayLine.Add(linev2);

            });
            // If summing throws, the exception is written to the console and MonthToDate stays 0.
            try
            {
                
                report.MonthToDate = report.CloseofDayLine.Sum(s => s.MonthToDateWeight);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            // A report of a day (close of day dispatch) is dated that day, else it is dated now.
            report.Date = day == null ? DateTime.Now.ToString() : day.Value.ToString("dd-MM-yyyy");
            // An empty documents list (a day with no rows) leaves the clerk and centre blank.
            report.Purchasingclerk = documents.FirstOrDefault()?.PurchasingClerk;
            report.CenterName = documents.FirstOrDefault()?.CenterName;
            // The print class reads this to choose between the purchase and delivery layouts.
            report.ReportType = reportType;
            return report;
        }
    }
}

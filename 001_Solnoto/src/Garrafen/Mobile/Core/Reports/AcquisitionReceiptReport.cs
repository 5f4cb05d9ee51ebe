/*
 * Builds and prints a purchase or collection receipt to an IPrinter from an AcquisitionReportDto.
 * Print drives the sequence: it initialises the printer, sends the header lines, has
 * GenerateLineItems write each line item directly to the printer, sends the footer lines, then
 * cleans up. Two DTO flags steer the layout. UseSomeDetails picks the reduced labels and the
 * weight-only item lines. IsForPurchase picks between the detailed weight footer and a single
 * total.
 */
using System.Collections.Generic;
using Garrafen.Core;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Core.Reports.Utils;
using Solnoto.Mobile.Core.Reports;

namespace Garrafen.Mobile.Core.Reports
{
    public class AcquisitionReceiptReport : BaseReport
    {
        private Database _database;
        private readonly AcquisitionReportDto _reportDto;
        private IPrinter _printer;

        public AcquisitionReceiptReport(IPrinter printer, Database _database, AcquisitionReportDto reportDto) : base()
        {
            _printer = printer;
            this._database = _database;
            _reportDto = reportDto;
        }

        /// <summary>
        /// Leaves the printer and DTO unset, so Print and GenerateHeader can only be used on
        /// instances built with the three-argument constructor.
        /// </summary>
        public AcquisitionReceiptReport()
        {
        }

        /// <summary>
        /// Emits the DTO's values in a fixed order. The farmer line appends FarmerCode in
        /// parentheses with no space, so a code of 17 prints as "...Name(17)". HarvestDate is
        /// always printed as year-month-day digits.
        /// </summary>
        public override List<string> GenerateHeader()
        {
            return new List<string>()
            {
                _reportDto.IsReprint
                    ? PrintStrings.PurchaseReprint
                    : PrintStrings.PurchaseTitle,
                PrintStrings.DottedLine,
                string.Format("{0}", _reportDto.CompanyName),
                PrintStrings.GetHubName(_reportDto.UseSomeDetails)+ _reportDto.FactoryName,
                PrintStrings.Date + _reportDto.TimeStamp,
                PrintStrings.HarvestDate + _reportDto.HarvestDate.ToString("yyyy-MM-dd"),
                PrintStrings.DottedLine,
                PrintStrings.CentreName + _reportDto.CentreName,
                PrintStrings.PurchasingClerk + _reportDto.PurchasingClerk,
                PrintStrings.GetHubFarmer(_reportDto.UseSomeDetails)+ _reportDto.FarmerName +
                string.Format("({0})", _reportDto.FarmerCode),
                PrintStrings.DottedLine,
                PrintStrings.Transaction + _reportDto.TransactionNumber,
                PrintStrings.DottedLine,
            };
        }

        /// <summary>
        /// Writes item lines straight to the printer rather than returning a list. Both outer
        /// branches give the same output for a given UseSomeDetails. When it is true, each item
        /// prints only its weight. Otherwise each item prints commodity, container, grade and
        /// weight, four lines per item. An empty LineItems prints nothing.
        /// </summary>
        private void GenerateLineItems()
        {
            if (!_reportDto.IsForPurchase)
            {
                if (_reportDto.UseSomeDetails)
                {
                    _reportDto.LineItems.ForEach(i =>
                    {
                        _printer.PrintLineItem(string.Format("Weight: {0} KG", i.WeightKilos));
                    });
                    return;
                }

                _reportDto.LineItems.ForEach(i =>
                {
                    _printer.PrintLineItem(string.Format("Commodity: {0}", i.CommodityName));
                    _printer.PrintLineItem(string.Format("Container: {0}", i.ContainerNo));
                    _printer.PrintLineItem(string.Format("Grade: {0}", i.Grade));
                    _printer.PrintLineItem(string.Format("Weight: {0} KG", i.WeightKilos));
                });
            }
            else
            {
                if (!_reportDto.UseSomeDetails)
                {
                    _reportDto.LineItems.ForEach(i =>
                    {
                        _printer.PrintLineItem(string.Format("Commodity: {0}", i.CommodityName));
                        _printer.PrintLineItem(string.Format("Container: {0}", i.ContainerNo));
                        _printer.PrintLineItem(string.Format("Grade: {0}", i.Grade));
                        _printer.PrintLineItem(string.Format("Weight: {0} KG", i.WeightKilos));
                    });
                    return;
                }

                _reportDto.LineItems.ForEach(i =>
                {
                    _printer.PrintLineItem(string.Format("Weight: {0} KG", i.WeightKilos));
                });
            }
        }

        /// <summary>
        /// Init must come before any item is sent and CleanUp runs last, after the footer.
        /// </summary>
        public override void Print()
        {
            _printer.Init();

            GenerateHeader().ForEach(_printer.PrintHeaderItems);

            GenerateLineItems();

            GenerateFooter().ForEach(_printer.PrintFooterItems);

            _printer.CleanUp();
        }

        /// <summary>
        /// Purchase receipts get gross, tare and net totals, the container count and the day's
        /// weight, then two dotted lines and four Newline entries. Other receipts get only
        /// TotalWeight between two dotted lines.
        /// </summary>
        private List<string> GenerateFooter()
        {
            if (_reportDto.IsForPurchase)
            {
                return new List<string>()
                {
                    PrintStrings.DottedLine,
                    string.Format("Total Gross Weight: {0}", _reportDto.GrossWeight),
                    string.Format("Total Tare Weight: {0}", _reportDto.TareWeight),
                    string.Format("Total Net Weight: {0}", _reportDto.NetWeight),
                    string.IsNullOrEmpty(_reportDto.NumberOfContainers.Trim()) ? PrintStrings.DottedLine : string.Format("Total Number of {0}", _reportDto.NumberOfContainers),
                    string.Format("Total Day's Weight :{0}", _reportDto.TodayWeight),
                    PrintStrings.DottedLine,
                    PrintStrings.DottedLine,
                    PrintStrings.Newline,
                    PrintStrings.Newline,
                    PrintStrings.Newline,
                    PrintStrings.Newline,
                };
            }
            else
            {
                return new List<string>()
                {
                    PrintStrings.DottedLine,
                    string.Format("Total Weight: {0}", _reportDto.TotalWeight),
                    PrintStrings.DottedLine,
                };
            }
        }
    }
}

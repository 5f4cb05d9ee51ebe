/*
 * Prints a CloseOfDayRportDto through IPrinter. Print calls Init, the header items, the line
 * items, the footer items and CleanUp in that order. The report type decides both the header title
 * and the layout of each line, and the footer totals the lines' Weight.
 */
using Garrafen.Core.LoadVehicle;
using Garrafen.Core.Reports.AquisitionReports;
using Garrafen.Core.Reports.DispatchReports;
using Garrafen.Core.Reports.Receipts;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Core.Reports.Utils;
using Solnoto.Core.Utility;
using Solnoto.Mobile.Core.Reports;
using System.Collections.Generic;
using System.Linq;

namespace Garrafen.Core.Reports.Receipts
{
    public class CloseOfDayReceiptReportPrint : BaseReport
    {
        Database _database;

        private readonly IPrinter _printer;

        private readonly CloseOfDayRportDto _reportDto;

        /// <summary>
        /// Copied from the DTO when the object is built. GenerateHeader reads this copy, while
        /// GenerateLineItems reads the DTO's ReportType directly.
        /// </summary>
        private readonly ReportType reporttype;

        public CloseOfDayReceiptReportPrint(Database database, IPrinter printer ,CloseOfDayRportDto reportDto)
        {
            _database = database;
            _reportDto = reportDto;
            _printer = printer;
            reporttype = reportDto.ReportType;
        }
        public override List<string> GenerateHeader()
        {

            var result = new List<string>();

           // A purchase report's title includes the centre name after a line break; every other
           // type gets the delivery title.
           result.Add(reporttype == ReportType.CloseOfDayPurchaseReport ? $"BRITEZA LEAF COLLECTION{"\n "}{"Buying Centre Summary:"} {_reportDto.CenterName}" : $"Close Of Day (Delivery)");

            result.Add("Date: " + _reportDto.Date);
            result.Add("\n ");
            result.Add("Purchasing Clerk: " + _reportDto.Purchasingclerk);
            result.Add("--------------------------");
            
            return result;
        }
        

        /// <summary>
        /// The printer must be initialised before any item is printed and cleaned up after the
        /// footer.
        /// </summary>
        public override void Print()
        {
            _printer.Init();
            GenerateHeader().ForEach(_printer.PrintHeaderItems);
            GenerateLineItems();
            GenerateFooter().ForEach(_printer.PrintFooterItems);
            _printer.CleanUp();
        }

        private void GenerateLineItems()
        {
            _reportDto.CloseofDayLine.ForEach(i =>
            {
                // A dispatch report prints one block per line. Name holds the centre, and Code
                // holds what GenerateForCloseOFDay put there (FarmerMobile for centre rows of
                // non-purchase reports).
                if (_reportDto.ReportType == ReportType.CloseOfDayDispatchReport)
                {

                    _printer.PrintLineItem($"--------------------------");
                    _printer.PrintLineItem($"Center: {i.Name}");
                    _printer.PrintLineItem($"Vehicle Reg: {i.Code}");
                    _printer.PrintLineItem($"Delivered Weight: {i.Weight} KGs");
                    _printer.PrintLineItem($"\n ");
                    return;
                }

                // Any other report type prints one compact line: code, name and weight in
                // brackets.
                _printer.PrintLineItem($"{i.Code}  {i.Name}:({i.Weight})");
            });

        }
        /// <summary>
        /// The total is the sum of the lines' Weight; for example 12.5 and 7.5 print 20. Blank
        /// lines follow the total.
        /// </summary>
        private List<string> GenerateFooter()
        {
            var footer = new List<string>()
            {
                "--------------------------",
                $"Total Weight For Day: {_reportDto.CloseofDayLine.Sum(t=>t.Weight)}Kgs",
                "--------------------------",
                "\n ",
                "\n ",
                "\n ",
                "\n "
            };

            return footer;
        }

        
    }
}

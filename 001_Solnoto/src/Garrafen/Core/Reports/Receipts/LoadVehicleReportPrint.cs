/*
 * Prints a vehicle loading summary through a printer interface. Print initializes the printer and
 * sends the header lines. It then sends the bag count and weight totals computed from the report's
 * line items, followed by the footer, and finally cleans up. All figures come from the report DTO
 * passed to the constructor.
 */
using System.Linq;
using Solnoto.Mobile.Core.Reports;
using Garrafen.Core.Reports.LoadVehicleReports;
using System.Collections.Generic;
using System;
using Garrafen.Core.Storage;

namespace Garrafen.Core.Reports.Receipts
{
    public class LoadVehicleReportPrint : BaseReport
    {
        private Database _database;
        private readonly LaodVehicleReportDto _reportDto;
        private IPrinter _printer;

        public LoadVehicleReportPrint(IPrinter printer, Database _database, LaodVehicleReportDto reportDto)
        {
            this._printer = printer;
            this._database = _database;
            this._reportDto = reportDto;
        }

        /// <summary>
        /// Leaves the printer and the report unset, so Print and GenerateHeader need an instance
        /// made with the other constructor.
        /// </summary>
        public LoadVehicleReportPrint()
        {
        }

        public override List<string> GenerateHeader()
        {
            return new List<string> 
            {
                _reportDto.IsReprint ? "LOADVEHICLE SUMMARY REPRINT" : "------LOADVEHICLE SUMMARY-----",
                string.Format("{0}",_reportDto.CompanyName),
                "Centre Name: " + _reportDto.CentreName ,
                "FactoryName: "+_reportDto.FactoryName,             
                string.Format("Center Name:{0}",_reportDto.CentreName),
                "Date: " + DateTime.Now,
                "--------------------------",
                "Transaction: " +_reportDto.TransactionNumber,
                "Vehicle Registration: "+_reportDto.VehicleRegistration,
                "Driver Name: "+_reportDto.DriverName,
                "--------------------------"                          
              
            };
        }
        /// <summary>
        /// Totals come from the line items, not the document-level weights. For example, rows of
        /// gross 51.5 with net 50 and gross 31 with net 30 print 2 bags, gross 82.5, tare 2.5 and
        /// net 80.
        /// </summary>
        private void GenerateLineItems() {

            _printer.PrintLineItem(string.Format("Number of bags: {0}", (_reportDto.LoadingLineItem.Count)));
            _printer.PrintLineItem(string.Format(" Gross Weight: {0} KGs" , _reportDto.LoadingLineItem.Sum(item=>item.GrossWeight)));
            _printer.PrintLineItem(string.Format(" Tare Weight: {0} KGs", _reportDto.LoadingLineItem.Sum(item => item.GrossWeight - item.NetWeight)));
            _printer.PrintLineItem(string.Format(" Net Weight: {0} KGs", _reportDto.LoadingLineItem.Sum(item => item.NetWeight)));
        }

        public override void Print()
        {
            _printer.Init();
            GenerateHeader().ForEach(_printer.PrintHeaderItems);
            GenerateLineItems();
            GenerateFooter().ForEach(_printer.PrintFooterItems);
            // Called last, after every header, line and footer item has gone to the printer.
            _printer.CleanUp();
        }
        /// <summary>
        /// The footer total repeats the net-weight sum and is followed by blank lines after the
        /// text.
        /// </summary>
        private List<string> GenerateFooter()
        {
            return new List<string>()
            {
                "--------------------------",
                string.Format("Total Weight: {0}",_reportDto.LoadingLineItem.Sum(item => item.NetWeight)),
                "--------------------------",
                "\n ",
                "\n ",
                "\n ",
                "\n "
            };
        }

     
    }
}

/*
 * Prints a delivery receipt from a DispatchReportDto through IPrinter. The header shows company,
 * factory, transaction, clerk and vehicle. The body shows gross, tare, net and container count for
 * each distinct centre, then any unloadings, then the loaded totals. The footer shows the net
 * weight left after unloadings. Print runs Init, header, body, footer and CleanUp in that order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Garrafen.Core.LoadVehicle;
using Garrafen.Core.Reports.DispatchReports;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Core.Reports.Utils;
using Solnoto.Mobile.Core.Reports;

namespace Garrafen.Core.Reports.Receipts
{
    class DispatchReportPrint : BaseReport
    {
        readonly DispatchReportDto _reportDto;
        Database _database;
        private readonly IPrinter _printer;

        public DispatchReportPrint(IPrinter printer, Database _database, DispatchReportDto reportDto)
        {
            this._printer = printer;
            this._database = _database;
            _reportDto = reportDto;
        }

        /// <summary>
        /// Leaves the printer and DTO null, so Print works only on instances built with the
        /// three-argument constructor.
        /// </summary>
        public DispatchReportPrint()
        {

        }
        public override List<string> GenerateHeader()
        {
            var result = new List<string>
            {
                
                _reportDto.IsReprint? "----- Delivery REPRINT----" : "---------Delivery---------" ,
                $"{_reportDto.CompanyName}",
                "FactoryName: " + _reportDto.FactoryName,
                "--------------------------",
                "Transaction: " + _reportDto.TransactionNumber,
                "Date: " + _reportDto.TimeStamp,
                "Purchasing Clerk: "+ _reportDto.PurchasingClerk,
                "--------------------------",
                "Vehicle Registration: " + _reportDto.VehicleRegistrationNumber,
                "--------------------------"
            };

            return result;
        }

        private void GenerateLineItems()
        {
            // Distinct centre names, in the order they first appear; each one gets its own block
            // below.
            var caenters = _reportDto.ListLoadedVehicleContent.Select(i => i.CenterName).Distinct().ToList();

            caenters.ForEach(i =>
            {
               _printer.PrintLineItem("--------------------------");
               _printer.PrintLineItem($"Center: {i}");
               // Each total rescans the item list for items whose centre name matches. Items need
               // a non-null CenterName, because Equals is called on it.
               _printer.PrintLineItem($"Gross: {_reportDto.ListLoadedVehicleContent.Where(w => w.CenterName.Equals(i)).Sum(c=>c.GrossWeight)} KG");
               _printer.PrintLineItem($"Tare: {_reportDto.ListLoadedVehicleContent.Where(w => w.CenterName.Equals(i)).Sum(c => c.TareWeight)} KG");
               _printer.PrintLineItem($"Net: {_reportDto.ListLoadedVehicleContent.Where(w => w.CenterName.Equals(i)).Sum(c => c.NetWeight)} KG");
               // The count is the number of containers loaded from this centre.
               _printer.PrintLineItem($"{PrintStrings.GetBagsLabel(_reportDto.IsBriteza)} {_reportDto.ListLoadedVehicleContent.Where(w => w.CenterName.Equals(i)).ToList().Count}");
            

            });


            // Unloadings must be non-null. The heading is printed only when at least one unloading
            // exists, while the loop below simply prints nothing for an empty list.
            if (_reportDto.Unloadings.Any())
            {
                _printer.PrintLineItem("--------------------------");

                _printer.PrintLineItem("--UNLOADINGS--");
            }
            
           _reportDto.Unloadings.ForEach(summary =>
           {
               _printer.PrintLineItem($"Commodity: {summary.CommodityName}");

               _printer.PrintLineItem($"Grade: {summary.CommodityGrade}");

               _printer.PrintLineItem($"Weight: {summary.UnloadedWeight}");

           });
            _printer.PrintLineItem("--------------------------");

            // This is the total before unloadings; the footer prints the weight after them.
            _printer.PrintLineItem($"Total loaded Weight: {_reportDto.NetWeight} kgs");

            // NumberOfContainers equals the number of loading entries.
            _printer.PrintLineItem($"Total Number of Bags: {_reportDto.NumberOfContainers} ");
            _printer.PrintLineItem("--------------------------");

        }
        public override void Print()
        {
            _printer.Init();
            GenerateHeader().ForEach(_printer.PrintHeaderItems);
            GenerateLineItems();
            GenerateFooter().ForEach(_printer.PrintFooterItems);
            _printer.CleanUp();
        }

        /// <summary>
        /// Net Delivered is NetWeight minus all unloaded weight; for example 500 − 150 prints 350.
        /// </summary>
        private List<string> GenerateFooter()
        {
            var footer = new List<string>()
            {
                "--------------------------",
               
                $"Net Delivered: {_reportDto.WeightAfterUnloading} kgs",
                $"{PrintStrings.GetBagsLabel(_reportDto.IsBriteza)}{_reportDto.ListLoadedVehicleContent.Count}",
                "--------------------------",
              
                "\n ",
                "\n ",
                "\n "
            };

            return footer;
        }
    }
}

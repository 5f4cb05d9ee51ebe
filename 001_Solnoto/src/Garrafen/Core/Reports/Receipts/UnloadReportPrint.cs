/*
 * Prints a vehicle unloading summary from an UnloadVehicleReportDto through IPrinter. The header
 * shows company, factory, transaction and vehicle, and the body lists each unloading with its
 * commodity, grade, weight and reason. The footer totals the unloaded weight and leaves space for
 * processing details and a signature. Print runs Init, header, body, footer and CleanUp in that
 * order, and both dates printed are the current time at printing.
 */
using Garrafen.Core.LoadVehicle;
using Garrafen.Core.Reports.LoadVehicleReports;
using Garrafen.Core.Storage;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using Solnoto.Mobile.Core.Reports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garrafen.Core.Reports.Receipts
{
    public class UnloadReportPrint : BaseReport
    {
        Database _database;
        readonly UnloadVehicleReportDto _reportDto;
        private IPrinter _printer;

        public UnloadReportPrint(IPrinter printer, Database _database,UnloadVehicleReportDto reportDto)
        {
            this._printer = printer;
            this._database = _database;
            _reportDto = reportDto;
        }

        /// <summary>
        /// Leaves the printer and DTO null, so Print works only on instances built with the
        /// three-argument constructor.
        /// </summary>
        public UnloadReportPrint()
        {

        }
        public override List<string> GenerateHeader()
        {
            var result = new List<string>
            {

                "--UNLOADVEHICLE SUMMARY--",
                string.Format("{0}", _reportDto.CompanyName),
                "FactoryName: " + _reportDto.FactoryName,
                "\n ",
                "Transaction: " + _reportDto.TransactionNumber,
                "Date: " + DateTime.Now,
                "\n ",
                "\n ",
                "Vehicle Registration: " + _reportDto.VehicleRegistration,
            };
               
            return result;
        }

        private void GenerateLineItems()
        {
            
               _reportDto.Unloadings.ForEach(i =>
               {
                  _printer.PrintLineItem(($"Commodity: {i.CommodityName}"));
                  _printer.PrintLineItem(($"Grade: {i.CommodityGrade}"));
                  _printer.PrintLineItem(($"Unloaded Weight: {i.UnloadedWeight} Kgs"));
                  // For an unloading not for sale, only ToOtherVehicle and ToOtherHub print a
                  // reason, with Comment after it; any other transfer type prints no reason line.
                  if (!i.IsForSale)
                  {
                      switch (i.TransferType)
                      {

                          case VehicleUnloadingTransferType.ToOtherVehicle:
                              _printer.PrintLineItem($"Reason: To Vehicle {i.Comment} ");
                              break;
                          case VehicleUnloadingTransferType.ToOtherHub:
                              _printer.PrintLineItem($"Reason: To Hub  {i.Comment} ");
                              break;

                      }
                      
                  }
                  // A sale prints the price and a total of price times weight; for example price
                  // 50 and 20 Kgs print KSH 1000.
                  if (i.IsForSale)
                      {
                          _printer.PrintLineItem("Reason: For sale ");

                          _printer.PrintLineItem($"Price: {i.Price} ");

                          _printer.PrintLineItem($"Totals: {i.Price}*{i.UnloadedWeight}= KSH {i.Price * i.UnloadedWeight} ");

                      }
                      
                   
               });

            
            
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
        /// The deducted total sums every unloading, sold or transferred alike; for example 120 and
        /// 30 print 150.
        /// </summary>
        private List<string> GenerateFooter()
        {
            var footer = new List<string>()
            {
                "--------------------------",
                $"Total Weight deducted: {_reportDto.Unloadings.Sum(i=>i.UnloadedWeight)}",
                "--------------------------",
                "Processed By: ",
                "\n ",
                "\n ",
                "Signature: ",
                "\n ",
                "\n ",
                "Date: " +  DateTime.Now,
                "\n ",
                "Powered By: ", "BRITEZA",
                "\n ",
                "--------------------------",
                "\n ",
                "\n "
            };

            return footer;
        }
    }
}

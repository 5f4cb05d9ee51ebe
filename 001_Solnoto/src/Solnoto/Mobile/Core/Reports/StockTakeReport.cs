/*
 * Stock take report that builds a list of inventory lines and passes each one to an
 * IStockTakePrinter, with a fixed three-line header naming the user. Print catches any exception
 * and hands it to OnPrintException when a handler is set; with no handler, the exception is
 * dropped.
 */
using Garrafen.Core.Storage;
using Solnoto.Core.Domain.Master.UserEntities;
using Garrafen.Mobile.Core.Reports.Utils;
using System;
using System.Collections.Generic;

namespace Solnoto.Mobile.Core.Reports
{
    public class StockTakeReport : BaseReport
    {
        IStockTakePrinter _whichPrinter;
        User _user;
        String inventoryQuery;
        Database _database;
        
        public StockTakeReport(IStockTakePrinter printer, User user, Database database, string inventoryQuery)
        {
            this.inventoryQuery = inventoryQuery;
            this._database = database;
            _whichPrinter = printer;
            _user = user;

        }


        public override void Print()
        {
           
            try
            {
                
                var itemList = GenerateUnitInventortyItems();
                
                // Lines go to PrintItem in list order; an exception partway through stops the
                // remaining lines and goes to the catch below.
                itemList.ForEach(_whichPrinter.PrintItem);
            }
            catch (Exception exception)
            {
                if (OnPrintException != null)
                {
                    OnPrintException(exception);
                }
            }
        }

        /// <summary>
        /// The header is a title, the user's Username after a label, and a dashed separator line.
        /// </summary>
        public override List<string> GenerateHeader()
        {
            return new List<string>() { 
            "Available Stock Report",
            "Purchasing Clerk: " + _user.Username,
            "--------------------------"
           };
        }


        private List<string> GenerateUnitInventortyItems()
        {
            List<string> inventory = new List<string>();
            
            
            return inventory;
        }
      
    }
}

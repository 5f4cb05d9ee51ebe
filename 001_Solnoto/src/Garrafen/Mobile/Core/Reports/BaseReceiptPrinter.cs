/*
 * Template for receipt printers. Print stores the user and printer in protected fields, then runs
 * init, a fixed header, the subclass's line items and footer, and cleanup in that order, so
 * subclass overrides can read Printer and User.
 */
using System;
using System.Collections.Generic;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Mobile.Core.Reports.Utils;

namespace Garrafen.Mobile.Core.Reports
{
    public abstract class BaseReceiptPrinter : IMasterPrinter
    {
        protected IReceiptReportPrinter Printer;

        public  ExceptionHandler OnPrintException;

        protected MobileUser User;

        public void Print(IReceiptReportPrinter printer, MobileUser user)
        {
            User = user;
            Printer = printer;

            try
            {
                Printer.Init();

                GenerateHeader().ForEach(Printer.PrintHeaderItems);

                GenerateLineItems();

                GenerateFooter().ForEach(Printer.PrintFooterItems);

                Printer.CleanUp();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public abstract void GenerateLineItems();
        public abstract List<string> GenerateFooter();

        /// <summary>
        /// The fixed header is a blank line followed by a dashed rule that matches
        /// PrintStrings.DottedLine.
        /// </summary>
        List<string> GenerateHeader()
        {
            return new List<string>
            {
                "",
                "--------------------------"
            };
        }

        /// <summary>
        /// Init and CleanUp here do nothing.
        /// </summary>
        public void Init()
        {
        }

        public void CleanUp()
        {
        }
    }
}

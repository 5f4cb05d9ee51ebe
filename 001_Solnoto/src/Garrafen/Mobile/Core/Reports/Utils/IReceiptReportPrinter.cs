/*
 * Receipt printer that combines IPrinter and IMasterPrinter and adds a line-item method taking
 * five string values.
 */
using Garrafen.Core;

namespace Garrafen.Mobile.Core.Reports.Utils
{
    public interface IReceiptReportPrinter : IPrinter, IMasterPrinter 
    {
        void PrintSalesReceiptLineItem(string description, string vatClass, string totalWithVat, string price, string quantity);
    }
}

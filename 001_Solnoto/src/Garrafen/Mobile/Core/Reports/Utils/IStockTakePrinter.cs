/*
 * Printer that combines IPrinter and IMasterPrinter and adds a method printing one string item.
 */
using Garrafen.Core;

namespace Garrafen.Mobile.Core.Reports.Utils
{
    public interface IStockTakePrinter : IPrinter, IMasterPrinter 
    {
        void PrintItem(string item);
    }
}

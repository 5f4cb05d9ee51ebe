using Garrafen.Mobile.Core.Reports.Utils;

namespace Garrafen.Core
{
    /// <summary>
    /// A receipt printer: set up with Init, given the header, line and footer text of a receipt,
    /// then released with CleanUp.
    /// </summary>
    public interface IPrinter : IMasterPrinter
    {
        void PrintHeaderItems(string headerItem);

        void PrintLineItem(string lineItem);

        void PrintFooterItems(string footerItem);
    }
}

/*
 * Checks that AcquisitionReceiptReport puts the purchase title first in its header, or the reprint
 * title when the DTO's IsReprint is set.
 */
using Garrafen.Mobile.Core.Reports;
using Garrafen.Mobile.Core.Reports.Utils;
using Solnoto.Mobile.Core.Reports;
using Xunit;

namespace Garrafen.Tests.Reports
{
    public class PurchaseReceiptTests
    {
        /// <summary>
        /// One case per value of IsReprint, each paired with the PrintStrings constant it must
        /// produce.
        /// </summary>
        [Theory]
        [InlineData(false, PrintStrings.PurchaseTitle)]
        [InlineData(true, PrintStrings.PurchaseReprint)]
        public void TheReceiptIsTitledAsAPurchaseOrAsItsReprint(bool isReprint, string title)
        {
            // The report is built from the DTO alone, with null for the two other constructor
            // arguments.
            var receipt = new AcquisitionReceiptReport(null, null, new AcquisitionReportDto { IsReprint = isReprint });

            // Only the first header line is compared; the other lines are not checked here.
            Assert.Equal(title, receipt.GenerateHeader()[0]);
        }
    }
}

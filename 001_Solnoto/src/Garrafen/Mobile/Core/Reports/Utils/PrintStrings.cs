/*
 * Holds the fixed labels and headings used to compose printed receipts, plus four selectors that
 * return an alternate label when their boolean flag is true. Most labels end in a colon and a
 * space, so callers can concatenate the value directly after them.
 */
namespace Garrafen.Mobile.Core.Reports.Utils
{
    public class PrintStrings
    {
        /// <summary>
        /// The purchase and delivery headings are padded with dashes into a banner. The reprint
        /// variants take their place on reprints, as AcquisitionReceiptReport does when IsReprint
        /// is set.
        /// </summary>
        public const string PurchaseTitle = "---------PURCHASE---------";
        public const string PurchaseReprint = "----- PURCHASE REPRINT----";

        public const string DispatchTitle = "---------Delivery---------";
        public const string LOADVEHICLE = "------LOADVEHICLE SUMMARY-----";
        public const string LOADVEHICLEREPRINT = "LOADVEHICLE SUMMARY REPRINT";
        public const string UNLOADVEHICLE = "--UNLOADVEHICLE SUMMARY--";
        public const string DRIVERNAME = "Driver Name: ";
        public const string DispatchReprint = "----- Delivery REPRINT----";
        
        public const string CloseCenter = "Buying Centre Summary:";
        public const string CloseRoute = "Close Of Day (Delivery)";

        public const string SaleReceipt = "Sale Receipt";
        public const string PurchasingClerk = "Purchasing Clerk: ";
        public const string MonthToDate = "Total Month to Date: ";
        public const string Qty = "Qty: ";
        public const string HubName = "FactoryName: ";
        public const string Cases = "Cases: ";
        public const string Date = "Date: ";
        public const string HarvestDate = "Plucking Date: ";
        public const string AvailableStockReport = "Available Stock Report";
        public const string OrderReceipt = "Order Receipt";
        public const string Total = "Total: ";
        public const string Discount = "Discount: ";
        public const string Tax = "Tax: ";
        public const string TotalIncludingTax = "Total Including Tax: ";
        public const string Payments = "Payments: ";
        /// <summary>
        /// Used as the separator between receipt sections; BaseReceiptPrinter writes an identical
        /// literal for its header rule.
        /// </summary>
        public const string DottedLine = "--------------------------";
        public const string ServedBy = "Served By: ";
        public const string Transaction = "Transaction: ";
        public const string ProcessedBy = "Processed By: ";
        public const string CentreName = "Centre Name: ";
        public const string FarmerName = "Grower Name: ";
        public const string VehicleRegistration = "Vehicle Registration: ";
        /// <summary>
        /// Newline has a space after the line break, so each use emits a break followed by a single
        /// space.
        /// </summary>
        public const string Newline = "\n ";
        public const string ThankYou = "Thank you...";
        public const string VatClassA = "A";
        public const string PoweredBy = "Powered By: ";
        public const string LordeVia = "BRITEZA";
        public const string VatClassB = "B";
        public const string GrandTotals = "Grand Totals: ";
        public const string ActualTotals = "Actual Total: ";
        public const string OutstandingTotals = "Outstanding Total: ";
        public const string ExpectedTotals = "Expected Total: ";
        public const string Actual = "Actual : ";
        public const string END = "---------END---------";
        public const string Outstanding = "Outstanding: ";
        public const string Expected = "Expected: ";
        public const string Signature = "Signature: ";
        public const string OutstandingPayments = "Outstanding Payments";

        /// <summary>
        /// When the flag is set this returns "Factory:" with no trailing space, so the appended
        /// name follows the colon directly. Otherwise it returns HubName, which ends in a space.
        /// </summary>
        public static string GetHubName(bool isBriteza)
        {
            if (isBriteza)
            {
                return "Factory:";
            }

            return HubName;
        }

        /// <summary>
        /// Same pattern as GetHubName: "Grower:" without a trailing space when the flag is set,
        /// otherwise FarmerName.
        /// </summary>
        public static string GetHubFarmer(bool isBriteza)
        {
            if (isBriteza)
            {
                return "Grower:";
            }

            return FarmerName;
        }

        public static string GetHubContainer(bool isBriteza)
        {
            if (isBriteza)
            {
                return "Bag Number:";
            }

            return HubName;
        }

        /// <summary>
        /// Unlike the other selectors, neither label here ends in a space.
        /// </summary>
        public static string GetBagsLabel(bool isBriteza)
        {
            if (isBriteza)
            {
                return "Number of Bags:";
            }

            return "Number of Containers:";
        }
    }
}

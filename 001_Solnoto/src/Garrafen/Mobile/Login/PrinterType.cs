namespace Garrafen.Mobile.Login
{
    /// <summary>
    /// The kind of printer set up for receipts.
    /// </summary>
    public enum PrinterType
    {
        NotSet = 0,
        Apex3 = 1,
        ReceiptPrinter = 2
    }

    /// <summary>
    /// The model of Bluetooth receipt printer, which decides how receipts are sent to it.
    /// </summary>
    public enum AgriPrinterType
    {
        BluetoothDPP250 = 0,
        Sprt = 1,
        Apex3 = 2,
        ExtechS3750THS = 3,
        None = 4
    }
}

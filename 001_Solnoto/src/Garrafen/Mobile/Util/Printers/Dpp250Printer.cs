/*
 * Wraps text to 30-character lines and sends each line to the printer with its own spacing, feed
 * and flush. Dispose, or CleanUp which calls it, releases the printer and closes the socket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core;
using Garrafen.Mobile.Core.Reports.Utils;
using Com.Sybedor.Api.Printer;
using Mobile.Common.Core;
using Mobile.Common.Util;

namespace Garrafen.Mobile.Util.Printers
{
    /// <summary>
    /// Prints through a Sybedor Printer on the Bluetooth socket held by BaseBluetoothPrinter. Every
    /// print call uses _printer, so Init must run first, and Init needs Socket to be set.
    /// </summary>
    public class Dpp250Printer : BaseBluetoothPrinter, IDisposable, IPrinter, IMasterPrinter, IReceiptReportPrinter
    {
        private Printer _printer;

        public void Init()
        {
            var selectedProtocolAdapter = new ProtocolAdapter(Socket.InputStream, Socket.OutputStream);

            var channel = selectedProtocolAdapter.GetChannel(ProtocolAdapter.ChannelPrinter);

            // With the protocol enabled, printing goes through the adapter's printer channel;
            // otherwise the raw socket streams are used directly.
            _printer = (selectedProtocolAdapter.IsProtocolEnabled ? 
                new Printer(channel.InputStream, channel.OutputStream) : 
                new Printer(selectedProtocolAdapter.RawInputStream, selectedProtocolAdapter.RawOutputStream));
        }

        public void PrintHeaderItems(string headerItem)
        {
            // Header, footer and line items all wrap at 30 and print line by line in the same way.
            var allLines = EnumerateByLength(headerItem, 30);
            allLines.ToList().ForEach(PrintText);
        }

        public void PrintFooterItems(string footerItem)
        {
            var allLines = EnumerateByLength(footerItem, 30);
            allLines.ToList().ForEach(PrintText);
        }

        public void PrintLineItem(string lineItem)
        {
            var allLines = EnumerateByLength(lineItem, 30);
            allLines.ToList().ForEach(PrintText);
        }

        public void PrintSalesReceiptLineItem(string description,string vatClass, string totalWithVat,string price,string quantity)
        {
        }

        public  void CleanUp()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (_printer != null)
                _printer.Release();

            if (Socket != null)
            {
                // An IOException on close is written to the console and not rethrown; other
                // exceptions reach the caller.
                try
                {
                    Socket.Close();
                }
                catch (System.IO.IOException e)
                {
                    System.Console.Write(e.ToString());
                }
            }
        }

        private void PrintText(string text)
        {
            // Every wrapped line gets line spacing 10 and a 30-unit paper feed, then a flush, so
            // each line is sent on its own before the next.
            _printer.PrintText(text);
            _printer.SetLineSpace(10);
            _printer.FeedPaper(30);
            _printer.Flush();
        }

        public List<string> EnumerateByLength(string text, int length)
        {
            return Wrap(text, length);
        }

        private List<string> Wrap(string text, int maxLength)
        {
            // Empty text gives no lines and prints nothing; null text throws here.
            if (text.Length == 0)
                return new List<string>();

            var words = text.Split(' ');
            var lines = new List<string>();
            var currentLine = "";

            foreach (var word in words)
            {
                // The length test leaves out the joining space, so a line can reach maxLength + 1.
                // Example with maxLength 7: "aaa bbb ccc" gives "aaa bbb" (3 + 3 = 6 fits, length
                // 7), then "ccc" (7 + 3 = 10 does not). A word longer than maxLength is never
                // split.
                if (currentLine.Length > maxLength || currentLine.Length + word.Length > maxLength)
                {
                    lines.Add(currentLine);
                    currentLine = "";
                }

                currentLine = currentLine.Length > 0 ? currentLine + " " + word : currentLine + word;
            }

            if (currentLine.Length > 0)
                lines.Add(currentLine);

            return lines;
        }
    }
}

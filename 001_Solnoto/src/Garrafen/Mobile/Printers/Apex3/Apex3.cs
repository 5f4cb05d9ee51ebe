/*
 * Prints wrapped text on a Bluetooth printer over the inherited Socket. Init must run after the
 * socket is connected. It wraps the socket streams in a ProtocolAdapter and builds a Printer on
 * either the printer channel or the raw streams, depending on IsProtocolEnabled. Each print method
 * splits its text into lines of about 70 characters and sends each line as a separate print job.
 * CleanUp and Dispose release the printer and close the socket.
 */
namespace Garrafen.Mobile.Printers.Apex3
{
    using System;

    using Garrafen.Core;
    using Garrafen.Mobile.Core.Reports.Utils;
    using Garrafen.Mobile.Util.Printers;

    using Com.Sybedor.Api.Printer;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    public class Apex3 : BaseBluetoothPrinter, IDisposable, IPrinter, IMasterPrinter
    {
        private Printer _printer;

        /// <summary>
        /// The printer is released before the socket closes. This also works when Init never ran,
        /// and an IOException on close is only logged.
        /// </summary>
        public void Dispose()
        {
            this._printer?.Release();

            if (Socket == null)
            {
                return;
            }

            try
            {
                Socket.Close();
            }
            catch (IOException e)
            {
                Console.Write(e.ToString());
            }
        }

        public void Init()
        {
            var protocolAdapter =
            new ProtocolAdapter(Socket.InputStream, Socket.OutputStream);

            var channel = protocolAdapter.GetChannel(ProtocolAdapter.ChannelPrinter);

            this._printer = protocolAdapter.IsProtocolEnabled
                ? new Printer(channel.InputStream, channel.OutputStream)
                : new Printer(protocolAdapter.RawInputStream, protocolAdapter.RawOutputStream);
        }

        public void CleanUp()
        {
            this.Dispose();
        }

        public void PrintHeaderItems(string headerItem)
        {
            // Header, footer and line items all print the same way; only the caller's order sets
            // the layout.
            var lines = this.EnumerateByLength(headerItem, 70);
            lines.ToList().ForEach(this.PrintText);
        }

        public void PrintFooterItems(string footerItem)
        {
            var lines = this.EnumerateByLength(footerItem, 70);
            lines.ToList().ForEach(this.PrintText);
        }

        public void PrintLineItem(string lineItem)
        {
            var lines = this.EnumerateByLength(lineItem, 70);
            lines.ToList().ForEach(this.PrintText);
        }


        private IEnumerable<string> EnumerateByLength(string text, int length)
        {
            var lines = this.Wrap(text, length);
            return lines;
        }

        /// <summary>
        /// Splits on single spaces and packs words greedily. The check ignores the joining space,
        /// so a line can reach maxLength + 1. For example, with maxLength 10, "aaaaa bbbbb cc"
        /// gives "aaaaa bbbbb" (5 + 5 is not over 10) and then "cc". A word longer than maxLength
        /// stays whole on its own line. If it is the first word, an empty string is emitted before
        /// it.
        /// </summary>
        private IEnumerable<string> Wrap(string text, int maxLength)
        {
            // Empty text gives no lines, so nothing prints; null text throws at this check.
            if (text.Length == 0)
            {
                return new List<string>();
            }

            var textlines = text.Split(' ');
            var result = new List<string>();
            var textline = string.Empty;
            foreach (var sourcetextLine in textlines)
            {
                if (textline.Length > maxLength || textline.Length + sourcetextLine.Length > maxLength)
                {
                    result.Add(textline);
                    textline = string.Empty;
                }

                if (textline.Length > 0)
                {
                    textline = textline + " " + sourcetextLine;
                }
                else
                {
                    textline += sourcetextLine;
                }
            }

            if (textline.Length > 0)
            {
                result.Add(textline);
            }

            return result;
        }

        private void PrintText(string text)
        {
            // The logo is sent before every wrapped line, not once per item. FeedPaper gets 0, and
            // Flush pushes each line out immediately.
            this._printer.PrintLogo();
            this._printer.PrintText(text);
            this._printer.FeedPaper(0);
            this._printer.Flush();
        }
    }
}

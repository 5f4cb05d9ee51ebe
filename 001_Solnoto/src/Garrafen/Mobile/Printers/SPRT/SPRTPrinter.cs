/*
 * Prints wrapped text on a Bluetooth printer through the printer API over the inherited Socket.
 * After the socket connects, Init builds the Printer. Each header, footer or line item is split
 * into lines of about 70 characters, and each line is printed, fed and flushed on its own. CleanUp
 * and Dispose release the printer and close the socket.
 */
namespace Garrafen.Mobile.Printers.SPRT
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Garrafen.Core;
    using Garrafen.Mobile.Core.Reports.Utils;
    using Garrafen.Mobile.Util.Printers;

    using Com.Sybedor.Api.Printer;

    public class SprtPrinter : BaseBluetoothPrinter, IDisposable, IPrinter, IMasterPrinter, IReceiptReportPrinter
    {

        #region Fields

        private Printer _printer;

        #endregion

        #region Public Methods and Operators

        public void Init()
        {
            var protocolAdapter =
                new ProtocolAdapter(Socket.InputStream, Socket.OutputStream);

            var channel = protocolAdapter.GetChannel(ProtocolAdapter.ChannelPrinter);

            // Uses the Sybedor printer channel when the printer answers with its framed protocol,
            // otherwise the raw socket streams. Init must run after Socket is connected.
            this._printer = protocolAdapter.IsProtocolEnabled
                ? new Printer(channel.InputStream, channel.OutputStream)
                : new Printer(protocolAdapter.RawInputStream, protocolAdapter.RawOutputStream);
        }
        #endregion

        public void PrintHeaderItems(string headerItem)
        {
            // Materialised once so ForEach can send each wrapped line in order.
            var lines = this.EnumerateByLength(headerItem, 70).ToList();
            lines.ForEach(this.PrintText);
        }

        public void PrintFooterItems(string footerItem)
        {
            var lines = this.EnumerateByLength(footerItem, 70).ToList();
            lines.ForEach(this.PrintText);
        }

        public void PrintSalesReceiptLineItem(string description, string vatClass, string totalWithVat, string price, string quantity)
        {
        }

        public void PrintLineItem(string lineItem)
        {
            var lines = this.EnumerateByLength(lineItem, 70).ToList();
            lines.ForEach(this.PrintText);
        }

        public void CleanUp()
        {
            Dispose();
        }

        #region Private Methods


        /// <summary>
        /// Releases the printer before closing the socket and tolerates either being absent. An
        /// IOException from Close is only written to the console.
        /// </summary>
        public void Dispose()
        {
            if (this._printer != null)
            {
                this._printer.Release();
            }

            if (Socket != null)
            {
                try
                {
                    Socket.Close();
                }
                catch (IOException e)
                {
                    Console.Write(e.ToString());
                }
            }
        }

        /// <summary>
        /// Each line is followed by FeedPaper(30), which gives wider spacing than the other printer
        /// classes use, and is flushed at once.
        /// </summary>
        private void PrintText(string text)
        {
            this._printer.PrintText(text);
            this._printer.FeedPaper(30);
            this._printer.Flush();
        }

        #endregion

        /// <summary>
        /// Public here and returns a List, so callers can reuse the 70-character wrapping directly.
        /// </summary>
        public List<string> EnumerateByLength(string text, int length)
        {
            var lines = Wrap(text, length);
            return lines;
        }

        /// <summary>
        /// Words are split on single spaces and packed greedily. The joining space is not counted,
        /// so a line may be one over maxLength. For example, maxLength 6 with "abc def g" gives
        /// "abc def" and then "g". A too-long first word is preceded by an empty entry.
        /// </summary>
        private List<string> Wrap(string text, int maxLength)
        {
            // Empty text returns an empty list; null text throws on this Length read.
            if (text.Length == 0)
            {
                return new List<string>();
            }

            var textlines = text.Split(' ');
            var result = new List<string>();
            var textline = "";
            foreach (var sourcetextLine in textlines)
            {
                if (textline.Length > maxLength || (textline.Length + sourcetextLine.Length) > maxLength)
                {
                    result.Add(textline);
                    textline = "";
                }
                if (textline.Length > 0) textline = textline + " " + sourcetextLine;
                else textline += sourcetextLine;
            }
            if (textline.Length > 0) result.Add(textline);
            return result;
        }
    }
}

/*
 * Prints wrapped text on a Bluetooth printer through the same printer API over the inherited
 * Socket. Init needs a connected socket and chooses between the printer channel and the raw
 * streams. Every print call word-wraps at 70 characters and prints line by line. Dispose and
 * CleanUp free the printer and then the socket.
 */
namespace Garrafen.Mobile.Printers.ExtechS3750THS
{
	using System;

	using Garrafen.Core;
	using Garrafen.Mobile.Core.Reports.Utils;
	using Garrafen.Mobile.Util.Printers;

	using Com.Sybedor.Api.Printer;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;

	public class Extech3750Ths : BaseBluetoothPrinter, IDisposable, IPrinter, IMasterPrinter
	{
		private Printer _printer;

		/// <summary>
		/// Works whether or not Init created a printer. A failing socket close is written to the
		/// console and not rethrown.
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
            // Uses the same 70-character limit for headers, footers and line items.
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
        /// Greedy word packing on single spaces. A new line starts when the current length plus the
        /// next word exceeds maxLength, without counting the joining space. For example, maxLength
        /// 4 with "ab cd e" gives "ab cd" (2 + 2 = 4 is allowed) and then "e".
        /// </summary>
        private IEnumerable<string> Wrap(string text, int maxLength)
        {
            // Empty input prints nothing; null input throws here.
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

        /// <summary>
        /// Unlike the Apex3 printer, no logo is printed, and each line is followed by FeedPaper(10)
        /// and a flush.
        /// </summary>
        private void PrintText(string text)
		{
			this._printer.PrintText(text);
			this._printer.FeedPaper(10);
			this._printer.Flush();
		}
	}
}

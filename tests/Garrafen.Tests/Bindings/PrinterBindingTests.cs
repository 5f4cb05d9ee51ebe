/*
 * Runs the printer binding over in-memory streams, opening the printer the way the app does, then
 * checks the exact bytes written and the events a channel listener hears.
 */
using System.IO;
using System.Linq;
using System.Text;
using Com.Sybedor.Api.Printer;
using Xunit;

namespace Garrafen.Tests.Bindings
{
    public class PrinterBindingTests
    {
        [Fact]
        public void TextAndFeedsPrintedThroughTheAdapterComeOutAsBytesOnTheStream()
        {
            var input = new MemoryStream();
            var output = new MemoryStream();

            // as the app's printers open it
            var adapter = new ProtocolAdapter(input, output);
            var channel = adapter.GetChannel(ProtocolAdapter.ChannelPrinter);
            var printer = adapter.IsProtocolEnabled
                ? new Printer(channel.InputStream, channel.OutputStream)
                : new Printer(adapter.RawInputStream, adapter.RawOutputStream);
            printer.PrintText("Kilos: 42.5\n");
            printer.SetLineSpace(10);
            printer.FeedPaper(30);
            printer.Flush();
            printer.Release();

            // Expected bytes are the text (ASCII and Latin-1 give the same bytes for these
            // characters), then ESC 3 10 for the line spacing and ESC J 30 for the feed. Flush and
            // Release add no bytes.
            var expected = Encoding.ASCII.GetBytes("Kilos: 42.5\n").Concat(new byte[] { 0x1B, 0x33, 10, 0x1B, 0x4A, 30 });
            Assert.Equal(expected, output.ToArray());
        }

        [Fact]
        public void AChannelListenerHearsWhetherThePaperIsReady()
        {
            var adapter = new ProtocolAdapter(new MemoryStream(), new MemoryStream());
            var channel = adapter.GetChannel(ProtocolAdapter.ChannelPrinter);
            var heard = new System.Collections.Generic.List<bool>();
            var listener = new ProtocolAdapter.IChannelListenerImplementor(channel);
            listener.OnPaperReadyHandler += (sender, e) => heard.Add(e.P0);
            channel.SetListener(listener);

            // Before Open the listener hears false, and after Open it hears true; the status is
            // then the single byte 1.
            channel.PullEvent();
            channel.Open();
            channel.PullEvent();

            Assert.Equal(new[] { false, true }, heard);
            Assert.Equal(new byte[] { 1 }, channel.GetStatus());
            Assert.Equal(ProtocolAdapter.ChannelPrinter, channel.GetChannel());
        }
    }
}

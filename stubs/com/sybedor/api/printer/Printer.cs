// Stand-in for the Java class com.sybedor.api.printer.Printer, written from the app's printers: a
// raw-stream receipt printer. Text goes out as Latin-1 bytes, and spacing and feeds as ESC/POS
// commands, on the output stream it was given.
using System.Text;
using Jvm.IO;

namespace Jvm.Printer
{
    [JavaClass("com/sybedor/api/printer/Printer")]
    public class Printer
    {
        private readonly InputStream _input;
        private OutputStream _output;

        [JavaMethod("<init>", "(Ljava/io/InputStream;Ljava/io/OutputStream;)V")]
        public Printer(InputStream input, OutputStream output)
        {
            _input = input;
            _output = output;
        }

        [JavaMethod("printText", "(Ljava/lang/String;)V")]
        public void PrintText(string text)
        {
            _output.Write(Encoding.Latin1.GetBytes(text));
        }

        /// <summary>
        /// Prints the logo kept in the printer's memory (FS p 1 0).
        /// </summary>
        [JavaMethod("printLogo", "()V")]
        public void PrintLogo()
        {
            _output.Write(new byte[] { 0x1C, 0x70, 0x01, 0x00 });
        }

        /// <summary>
        /// Feeds the paper by the given number of dots (ESC J n); nothing for zero.
        /// </summary>
        [JavaMethod("feedPaper", "(I)V")]
        public void FeedPaper(int dots)
        {
            if (dots > 0)
                _output.Write(new byte[] { 0x1B, 0x4A, (byte)dots });
        }

        /// <summary>
        /// Sets the line spacing in dots (ESC 3 n).
        /// </summary>
        [JavaMethod("setLineSpace", "(I)V")]
        public void SetLineSpace(int dots)
        {
            _output.Write(new byte[] { 0x1B, 0x33, (byte)dots });
        }

        [JavaMethod("flush", "()V")]
        public void Flush()
        {
            _output.Flush();
        }

        [JavaMethod("release", "()V")]
        public void Release()
        {
            _output.Flush();
            _output = null;
        }
    }
}

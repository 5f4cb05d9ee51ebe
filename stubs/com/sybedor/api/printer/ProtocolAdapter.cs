// Stand-in for the Java class com.sybedor.api.printer.ProtocolAdapter, written from the DPP-250
// binding and the app's printers. It stands for a printer that speaks no framed protocol, so the
// raw streams are the ones to print on; a channel passes its bytes through to the same streams.
using Jvm.IO;

namespace Jvm.Printer
{
    [JavaClass("com/sybedor/api/printer/ProtocolAdapter")]
    public class ProtocolAdapter
    {
        private readonly InputStream _input;
        private readonly OutputStream _output;

        [JavaMethod("<init>", "(Ljava/io/InputStream;Ljava/io/OutputStream;)V")]
        public ProtocolAdapter(InputStream input, OutputStream output)
        {
            _input = input;
            _output = output;
        }

        [JavaMethod("isProtocolEnabled", "()Z")]
        public bool IsProtocolEnabled()
        {
            return false;
        }

        [JavaMethod("getRawInputStream", "()Ljava/io/InputStream;")]
        public InputStream GetRawInputStream()
        {
            return _input;
        }

        [JavaMethod("getRawOutputStream", "()Ljava/io/OutputStream;")]
        public OutputStream GetRawOutputStream()
        {
            return _output;
        }

        [JavaMethod("getChannel", "(I)Lcom/sybedor/api/printer/ProtocolAdapter$Channel;")]
        public Channel GetChannel(int channel)
        {
            return new Channel(channel, _input, _output);
        }

        [JavaMethod("release", "()V")]
        public void Release()
        {
            _output.Flush();
        }

        [JavaClass("com/sybedor/api/printer/ProtocolAdapter$Channel")]
        public class Channel
        {
            private readonly InputStream _input;
            private readonly OutputStream _output;
            private int _channel;
            private object _listener;
            private bool _open;

            public Channel(int channel, InputStream input, OutputStream output)
            {
                _channel = channel;
                _input = input;
                _output = output;
            }

            [JavaMethod("getInputStream", "()Ljava/io/InputStream;")]
            public InputStream GetInputStream()
            {
                return _input;
            }

            [JavaMethod("getOutputStream", "()Ljava/io/OutputStream;")]
            public OutputStream GetOutputStream()
            {
                return _output;
            }

            [JavaMethod("open", "()V")]
            public void Open()
            {
                _open = true;
            }

            [JavaMethod("close", "()V")]
            public void Close()
            {
                _open = false;
            }

            [JavaMethod("getChannel", "()I")]
            public int GetChannel()
            {
                return _channel;
            }

            [JavaMethod("setChannel", "(II)V")]
            public void SetChannel(int channel, int mode)
            {
                _channel = channel;
            }

            /// <summary>
            /// One byte: 1 while the channel is open and its paper is ready, else 0.
            /// </summary>
            [JavaMethod("getStatus", "()[B")]
            public byte[] GetStatus()
            {
                return new[] { (byte)(_open ? 1 : 0) };
            }

            [JavaMethod("setListener", "(Lcom/sybedor/api/printer/ProtocolAdapter$ChannelListener;)V")]
            public void SetListener(object listener)
            {
                _listener = listener;
            }

            /// <summary>
            /// Tells the listener, if any, whether the paper is ready to print on.
            /// </summary>
            [JavaMethod("pullEvent", "()V")]
            public void PullEvent()
            {
                if (_listener != null)
                    Android.Runtime.JNIEnv.CallJava(_listener, "onPaperReady", "(Z)V", _open);
            }
        }

        [JavaClass("com/sybedor/api/printer/ProtocolAdapter$ChannelListener")]
        public interface ChannelListener
        {
        }
    }
}

// Stand-in for Java.Nio.Channels.Spi.AbstractInterruptibleChannel of Mono.Android: the base of
// FileChannel, which keeps whether the channel is open.

namespace Java.Nio.Channels.Spi
{
    public abstract class AbstractInterruptibleChannel : Java.Lang.Object
    {
        private bool _closed;

        public bool IsOpen
        {
            get { return !_closed; }
        }

        /// <summary>
        /// Closing twice does nothing the second time.
        /// </summary>
        public void Close()
        {
            if (_closed)
                return;
            _closed = true;
            ImplCloseChannel();
        }

        protected abstract void ImplCloseChannel();

        internal void EnsureOpen()
        {
            if (_closed)
                throw new ClosedChannelException();
        }
    }
}

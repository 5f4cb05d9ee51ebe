// Stand-in for Java.Nio.Channels.FileChannel and the channel interfaces of Mono.Android: a channel
// over an open local file, copying to and from another file channel.
using System;
using System.IO;
using Android.Runtime;
using Java.Nio.Channels.Spi;

namespace Java.Nio.Channels
{
    public interface IChannel : IJavaObject
    {
        bool IsOpen { get; }

        void Close();
    }

    public interface IReadableByteChannel : IChannel
    {
    }

    public interface IWritableByteChannel : IChannel
    {
    }

    public class FileChannel : AbstractInterruptibleChannel, IReadableByteChannel, IWritableByteChannel
    {
        private readonly FileStream _stream;

        internal FileChannel(FileStream stream)
        {
            _stream = stream;
        }

        public long Size()
        {
            EnsureOpen();
            return _stream.Length;
        }

        /// <summary>
        /// Copies up to count bytes from position of this file to the target channel's current
        /// position; this channel's own position does not move.
        /// </summary>
        public long TransferTo(long position, long count, IWritableByteChannel target)
        {
            EnsureOpen();
            if (!_stream.CanRead)
                throw new NonReadableChannelException();
            var targetChannel = Writable(target);
            var saved = _stream.Position;
            try
            {
                // Unlike Android's FileChannel, which throws IllegalArgumentException for a
                // negative position or count, a negative position fails in FileStream here and a
                // negative count copies nothing.
                _stream.Position = Math.Min(position, _stream.Length);
                return Copy(_stream, targetChannel._stream, count);
            }
            finally
            {
                _stream.Position = saved;
            }
        }

        /// <summary>
        /// Copies up to count bytes from the source channel's current position into this file at
        /// position; this channel's own position does not move.
        /// </summary>
        public long TransferFrom(IReadableByteChannel src, long position, long count)
        {
            EnsureOpen();
            if (!_stream.CanWrite)
                throw new NonWritableChannelException();
            var source = src as FileChannel;
            // Only another FileChannel is taken here, giving NotSupportedException otherwise;
            // Android's FileChannel transfers from any readable byte channel.
            if (source == null)
                throw new NotSupportedException("The stand-in transfers only between file channels.");
            source.EnsureOpen();
            if (!source._stream.CanRead)
                throw new NonReadableChannelException();
            if (position > _stream.Length)
                return 0;
            var saved = _stream.Position;
            try
            {
                _stream.Position = position;
                return Copy(source._stream, _stream, count);
            }
            finally
            {
                _stream.Position = saved;
            }
        }

        private static FileChannel Writable(IWritableByteChannel target)
        {
            var channel = target as FileChannel;
            if (channel == null)
                throw new NotSupportedException("The stand-in transfers only between file channels.");
            channel.EnsureOpen();
            if (!channel._stream.CanWrite)
                throw new NonWritableChannelException();
            return channel;
        }

        private static long Copy(Stream from, Stream to, long count)
        {
            var buffer = new byte[81920];
            long copied = 0;
            while (copied < count)
            {
                var read = from.Read(buffer, 0, (int)Math.Min(buffer.Length, count - copied));
                if (read <= 0)
                    break;
                to.Write(buffer, 0, read);
                copied += read;
            }
            to.Flush();
            return copied;
        }

        protected override void ImplCloseChannel()
        {
            _stream.Dispose();
        }
    }

    public class ClosedChannelException : Java.IO.IOException
    {
        public ClosedChannelException()
            : base((string)null)
        {
        }
    }

    public class NonReadableChannelException : Java.Lang.IllegalStateException
    {
        public NonReadableChannelException()
            : base((string)null)
        {
        }
    }

    public class NonWritableChannelException : Java.Lang.IllegalStateException
    {
        public NonWritableChannelException()
            : base((string)null)
        {
        }
    }
}

// Part of the JNI stand-in: the phone's java.io.InputStream and java.io.OutputStream, each over a
// .NET stream.
using System.IO;

namespace Jvm.IO
{
    [JavaClass("java/io/InputStream")]
    public class InputStream
    {
        public InputStream(Stream baseStream)
        {
            BaseStream = baseStream;
        }

        public Stream BaseStream { get; private set; }

        [JavaMethod("read", "()I")]
        public int Read()
        {
            return BaseStream.ReadByte();
        }

        [JavaMethod("close", "()V")]
        public void Close()
        {
            BaseStream.Dispose();
        }
    }

    [JavaClass("java/io/OutputStream")]
    public class OutputStream
    {
        public OutputStream(Stream baseStream)
        {
            BaseStream = baseStream;
        }

        public Stream BaseStream { get; private set; }

        [JavaMethod("write", "([B)V")]
        public void Write(byte[] buffer)
        {
            // A null buffer raises .NET's NullReferenceException here, not the
            // NullPointerException that Java's write throws.
            BaseStream.Write(buffer, 0, buffer.Length);
        }

        [JavaMethod("write", "(I)V")]
        public void Write(int value)
        {
            BaseStream.WriteByte((byte)value);
        }

        [JavaMethod("flush", "()V")]
        public void Flush()
        {
            BaseStream.Flush();
        }

        [JavaMethod("close", "()V")]
        public void Close()
        {
            BaseStream.Dispose();
        }
    }
}

// Stand-in for Java.IO.FileInputStream and Java.IO.FileOutputStream of Mono.Android: streams over
// a local file, each with the FileChannel that Java gives it.
using System.IO;
using Java.Nio.Channels;

namespace Java.IO
{
    public class FileInputStream : Java.Lang.Object
    {
        private readonly FileChannel _channel;

        public FileInputStream(File file)
            : this(file == null ? null : file.Path)
        {
        }

        public FileInputStream(string name)
        {
            if (name == null)
                throw new Java.Lang.NullPointerException();
            // A folder fails here too, but with the ENOENT message, where Android reports EISDIR;
            // the exception type is the same.
            if (!System.IO.File.Exists(name))
                throw new FileNotFoundException(name + ": open failed: ENOENT (No such file or directory)");
            _channel = new FileChannel(new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete));
        }

        public FileChannel Channel
        {
            get { return _channel; }
        }

        public void Close()
        {
            _channel.Close();
        }
    }

    public class FileOutputStream : Java.Lang.Object
    {
        private readonly FileChannel _channel;

        public FileOutputStream(File file)
            : this(file == null ? null : file.Path)
        {
        }

        /// <summary>
        /// Creates or empties the file; its folder must exist.
        /// </summary>
        public FileOutputStream(string name)
        {
            if (name == null)
                throw new Java.Lang.NullPointerException();
            var folder = Path.GetDirectoryName(Path.GetFullPath(name));
            // A path naming a folder gets the ENOENT message here, where Android reports EISDIR.
            if (!Directory.Exists(folder) || Directory.Exists(name))
                throw new FileNotFoundException(name + ": open failed: ENOENT (No such file or directory)");
            _channel = new FileChannel(new FileStream(name, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete));
        }

        public FileChannel Channel
        {
            get { return _channel; }
        }

        public void Close()
        {
            _channel.Close();
        }
    }
}

// Stand-in for Java.IO.File of Mono.Android: a path on the phone's file system, which is the local
// file system here.
using System;
using System.IO;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        private readonly string _path;

        public File(string pathname)
        {
            if (pathname == null)
                throw new Java.Lang.NullPointerException();
            _path = Normalize(pathname);
        }

        public File(File parent, string child)
            : this(parent == null ? child : Join(parent._path, child))
        {
        }

        public File(string parent, string child)
            : this(parent == null ? child : Join(parent, child))
        {
        }

        private static string Join(string parent, string child)
        {
            if (child == null)
                throw new Java.Lang.NullPointerException();
            return parent.TrimEnd('/') + "/" + child.TrimStart('/');
        }

        /// <summary>
        /// Only trailing slashes are dropped ("a/b/" gives "a/b", "//" gives "/"); java.io.File
        /// also folds repeated slashes inside a path, which this stub keeps as they are.
        /// </summary>
        private static string Normalize(string path)
        {
            var trimmed = path.Length > 1 ? path.TrimEnd('/') : path;
            return trimmed.Length == 0 && path.Length > 0 ? "/" : trimmed;
        }

        public string Path
        {
            get { return _path; }
        }

        public string AbsolutePath
        {
            get { return System.IO.Path.GetFullPath(_path); }
        }

        public string Name
        {
            get { return System.IO.Path.GetFileName(_path); }
        }

        /// <summary>
        /// For a bare name such as "a" this gives the empty string, where Java gives null, so
        /// ParentFile is then a File with an empty path rather than null.
        /// </summary>
        public string Parent
        {
            get { return System.IO.Path.GetDirectoryName(_path); }
        }

        public File ParentFile
        {
            get { return Parent == null ? null : new File(Parent); }
        }

        public bool IsFile
        {
            get { return System.IO.File.Exists(_path); }
        }

        public bool IsDirectory
        {
            get { return Directory.Exists(_path); }
        }

        public bool Exists()
        {
            return IsFile || IsDirectory;
        }

        public bool CanWrite()
        {
            if (!Exists())
                return false;
            return (System.IO.File.GetAttributes(_path) & FileAttributes.ReadOnly) == 0;
        }

        public long Length()
        {
            return IsFile ? new FileInfo(_path).Length : 0;
        }

        public bool Mkdirs()
        {
            if (Exists())
                return false;
            Directory.CreateDirectory(_path);
            return true;
        }

        public bool Delete()
        {
            if (IsFile)
                System.IO.File.Delete(_path);
            else if (IsDirectory && Directory.GetFileSystemEntries(_path).Length == 0)
                Directory.Delete(_path);
            else
                return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            var other = obj as File;
            return other != null && other._path == _path;
        }

        public override int GetHashCode()
        {
            return _path.GetHashCode();
        }

        public override string ToString()
        {
            return _path;
        }
    }
}

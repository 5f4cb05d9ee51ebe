// Stand-in for Android.OS.Environment of Mono.Android: the phone's external storage and data
// folders, which are local folders (Phone.ExternalStorageFolder, Phone.DataFolder), made when first
// asked for.
using System.IO;
using Android.App;

namespace Android.OS
{
    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory
        {
            get { return Folder(Phone.ExternalStorageFolder); }
        }

        public static Java.IO.File DataDirectory
        {
            get { return Folder(Phone.DataFolder); }
        }

        private static Java.IO.File Folder(string path)
        {
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }
    }
}

/*
 * Gives the database path as garrafen.db inside the Personal special folder, combining the two
 * again on each read.
 */
using System;
using System.IO;
using Android.App;
using Garrafen.Core.Storage;

namespace Garrafen.Mobile.Storage
{
    public class AndroidFileLocations : IFileSystemLocations
    {
        public string DatabaseLocation
        {
            get { return Path.Combine(GetRootStorageFolder(), "garrafen.db"); }
        }

        private string GetRootStorageFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }
    }
}

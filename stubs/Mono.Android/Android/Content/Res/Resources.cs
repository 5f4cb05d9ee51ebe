// Stand-in for Android.Content.Res.Resources and Android.Content.Res.AssetManager of Mono.Android:
// the app's strings and colours (looked up through Phone.Strings and Phone.Colors) and its assets
// (files in Phone.AssetsFolder).
using System.IO;
using Android.App;
using Android.Graphics;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Current = new Resources();

        private Resources()
        {
        }

        public string GetString(int id)
        {
            return Phone.Strings(id);
        }

        public string GetText(int id)
        {
            return Phone.Strings(id);
        }

        public Color GetColor(int id)
        {
            return Phone.Colors(id);
        }
    }

    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Current = new AssetManager();

        private AssetManager()
        {
        }

        /// <summary>
        /// The asset's file in Phone.AssetsFolder; a missing asset is an IOException, as on the
        /// phone.
        /// </summary>
        public Stream Open(string fileName)
        {
            var path = System.IO.Path.Combine(Phone.AssetsFolder, fileName);
            if (!File.Exists(path))
                throw new Java.IO.FileNotFoundException(fileName);
            return File.OpenRead(path);
        }
    }
}

// Stand-in for Android.OS.Build and Android.OS.BuildVersionCodes of Mono.Android: the phone runs
// Android 7.0 (Nougat, API 24), the first version with the themed dialogs the app picks from N on.
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        N = 24
    }

    public sealed class Build
    {
        private Build()
        {
        }

        public sealed class VERSION
        {
            private VERSION()
            {
            }

            public static BuildVersionCodes SdkInt
            {
                get { return BuildVersionCodes.N; }
            }
        }
    }
}

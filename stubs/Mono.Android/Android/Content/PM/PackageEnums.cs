// Stand-in for Android.Content.PM.LaunchMode and Android.Content.PM.ConfigChanges of Mono.Android,
// the values of the [Activity] attribute.
using System;

namespace Android.Content.PM
{
    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}

// Stand-in for Android.Util.LogPriority of Mono.Android: the priorities of the phone's log.
namespace Android.Util
{
    public enum LogPriority
    {
        Verbose = 2,
        Debug = 3,
        Info = 4,
        Warn = 5,
        Error = 6,
        Assert = 7
    }
}

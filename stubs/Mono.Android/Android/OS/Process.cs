// Stand-in for Android.OS.Process and Android.OS.ThreadPriority of Mono.Android: the priority is
// kept per thread but changes nothing in how the thread runs.
using System;

namespace Android.OS
{
    public enum ThreadPriority
    {
        UrgentDisplay = -8,
        Display = -4,
        Default = 0,
        Background = 10
    }

    public static class Process
    {
        [ThreadStatic]
        private static ThreadPriority _priority;

        public static void SetThreadPriority(ThreadPriority priority)
        {
            _priority = priority;
        }

        public static int GetThreadPriority(int tid)
        {
            return (int)_priority;
        }
    }
}

using System;

namespace Mobile.Common.Net
{
    public static class Timeouts
    {
        public static TimeSpan DefaultHttpTimeout()
        {
            return TimeSpan.FromSeconds(30);
        }

        /// <summary>
        /// Changes to master data, such as a new farmer, wait longer for the server.
        /// </summary>
        public static TimeSpan AlterMAsteDataTimeOut()
        {
            return TimeSpan.FromSeconds(60);
        }
    }
}

namespace Mobile.Common.Core
{
    /// <summary>
    /// How a file download stands: failed (with Message), finished, paused, or under way with
    /// Progress, the fraction done (0.25 is a quarter).
    /// </summary>
    public class DownloadStatusUpdate
    {
        public bool Failed { get; set; }

        public bool Finished { get; set; }

        public bool Paused { get; set; }

        public string Message { get; set; }

        public double Progress { get; set; }
    }
}

using System;
using System.IO;
using System.Net.Http;
using Mobile.Common.Net;

namespace Mobile.Common.Core
{
    /// <summary>
    /// An intent service that downloads a file with an HTTP GET into the app's files folder,
    /// reporting progress, the finish or the failure through OnStatusUpdate.
    /// </summary>
    public abstract class BaseFileDownloadService<T> : BaseIntentService<T>
    {
        private const int BufferSize = 81920;

        /// <summary>
        /// Where the last finished download was saved.
        /// </summary>
        public string AbsolutePathToDownloadedFile { get; private set; }

        /// <summary>
        /// The name of the file to save the next download in.
        /// </summary>
        protected abstract string CreateLocalFileName();

        public abstract void OnStatusUpdate(DownloadStatusUpdate status);

        /// <summary>
        /// The app's files folder (Android's Context.FilesDir: files under the data folder).
        /// </summary>
        private static string FilesFolder
        {
            get { return Path.Combine(Android.OS.Environment.DataDirectory.AbsolutePath, "files"); }
        }

        /// <summary>
        /// Downloads url into a new file named by CreateLocalFileName, on the caller's thread.
        /// Progress is reported at each whole percent when the server gives the length; then
        /// Finished, with AbsolutePathToDownloadedFile set, or Failed with the reason.
        /// </summary>
        protected void Download(string title, string url)
        {
            Directory.CreateDirectory(FilesFolder);
            var path = Path.Combine(FilesFolder, CreateLocalFileName());
            string failure = null;
            try
            {
                using (var client = new HttpClient { Timeout = Timeouts.DefaultHttpTimeout() })
                using (var response = client.Send(new HttpRequestMessage(HttpMethod.Get, url), HttpCompletionOption.ResponseHeadersRead))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        failure = string.Format("{0} failed: the server answered {1} {2}", title, (int)response.StatusCode, response.ReasonPhrase);
                    }
                    else
                    {
                        Save(response, path);
                    }
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is IOException || e is OperationCanceledException
                                      || e is InvalidOperationException || e is UnauthorizedAccessException || e is NotSupportedException)
            {
                failure = string.Format("{0} failed: {1}", title, e.Message);
            }

            if (failure != null)
            {
                if (File.Exists(path))
                    File.Delete(path);
                OnStatusUpdate(new DownloadStatusUpdate { Failed = true, Message = failure });
                return;
            }
            AbsolutePathToDownloadedFile = path;
            OnStatusUpdate(new DownloadStatusUpdate { Finished = true, Progress = 1, Message = title });
        }

        private void Save(HttpResponseMessage response, string path)
        {
            var length = response.Content.Headers.ContentLength;
            var buffer = new byte[BufferSize];
            long received = 0;
            var reportedPercent = -1L;
            using (var input = response.Content.ReadAsStream())
            using (var output = File.Create(path))
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    received += read;
                    if (length.HasValue && length.Value > 0 && received < length.Value)
                    {
                        var percent = received * 100 / length.Value;
                        if (percent != reportedPercent)
                        {
                            reportedPercent = percent;
                            OnStatusUpdate(new DownloadStatusUpdate { Progress = (double)received / length.Value });
                        }
                    }
                }
            }
        }
    }
}

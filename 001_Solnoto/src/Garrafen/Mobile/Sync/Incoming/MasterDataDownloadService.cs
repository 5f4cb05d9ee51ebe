/*
 * An exported service that downloads zipped master data for the user's cost centre and applies it
 * to the local database, publishing sync events along the way. OnHandleIntent builds the endpoint,
 * probes it with a HEAD request and starts the download through the base class. The base class
 * reports through OnStatusUpdate. When the download finishes, that method applies the file with
 * MasterDataUpdater and records the sync time on success.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using Garrafen.Core.Login;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Core.Sync;
using Android.App;
using Android.Content;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Mobile.Common;
using Mobile.Common.Core;
using Mobile.Common.Util;

namespace Garrafen.Mobile.Sync.Incoming
{
    [Service(Exported = true)]
    [SuppressMessage("ReSharper", "InvertIf")]
    public class MasterDataDownloadService : BaseFileDownloadService<MobileUser>
    {
        /// <summary>
        /// {0} takes a cost centre id and {1} a server timestamp in ticks.
        /// </summary>
        public const string MasterDataDownloadEndpoint = @"masterdata/sync/getmobilezippedfile?costCentreId={0}&serverTimeStamp={1}";

        protected string FileName;
        protected MasterDataUpdater MasterDataUpdater;

        private LoginSettingsRepository repository;

        protected DateTime RequestTime;

        /// <summary>
        /// Must run before OnHandleIntent, which reads repository and later relies on
        /// MasterDataUpdater in UpdateDatabase.
        /// </summary>
        public override void Created()
        {
            MasterDataUpdater = Resolve<MasterDataUpdater>();
            repository = Resolve<LoginSettingsRepository>();
        }

        protected override void OnHandleIntent(Intent intent)
        {
            // A null intent ends the call without publishing any event.
            if (intent == null) return;

            var settings = repository.GetSettings();

            var uri = settings.ServerUrl;

            // Gives LastSyncTime plus three hours in ticks, but never earlier than 1 January 1940.
            // A LastSyncTime of DateTime.MinValue therefore yields the 1940 ticks.
            var serverTimeStamp = Math.Max(new DateTime(1940, 1, 1).Ticks, settings.LastSyncTime.AddHours(3).Ticks);

            var costCenterRepo = Resolve<IPurchasingClerkRepository>();
            var itemmastersrep = Resolve<Database>();
            var costCentre = costCenterRepo.GetByUserId(itemmastersrep, User.Id);
            string endpoint;

            endpoint = string.Format(MasterDataDownloadEndpoint, User.CostCentreId, serverTimeStamp);
            // The cost centre found for the user's purchasing clerk is used. When none is found or
            // its Id is Guid.Empty, User.CostCentreId is used instead.
            if (costCentre?.Id == Guid.Empty || costCentre == null)
            {
                endpoint = string.Format(MasterDataDownloadEndpoint, User.CostCentreId, serverTimeStamp);
            }
            else
            {
                endpoint = string.Format(MasterDataDownloadEndpoint, costCentre.Id, serverTimeStamp);
            }


            // With '/' as the Android separator, Path.Combine adds one only when ServerUrl does
            // not already end with a separator.
            var url = Path.Combine(uri, endpoint);


            // Published before the URL probe, so an invalid URL is followed by a SyncFailedEvent.
            Publish(new SyncUpdateEvent<MasterDataUpdate>("Downloading..."));
            if (UrlIsValid(url))
            {
                Download("Reference Data Download", url);
            }
            else
            {
                var message = "Unable to complete Reference Data download";
                var exception = new WebException(string.Format("URL invalid or server unavailable: {0}", uri));

                Publish(new SyncFailedEvent<MasterDataUpdate>(message, exception));
            }
        }

        /// <summary>
        /// The current tick count makes each download name distinct, as in
        /// MasterDataCsvFiles_&lt;ticks&gt;.zip.
        /// </summary>
        protected override string CreateLocalFileName()
        {
            DateTime now = DateTime.Now;
            string name = string.Format(@"MasterDataCsvFiles_" + now.Ticks + ".zip");
            return name;
        }

        public override void OnStatusUpdate(DownloadStatusUpdate status)
        {
            // The checks run in order: Failed, then Finished, then Paused; any other status is
            // reported as progress.
            if (status.Failed)
            {
                Publish(new SyncFailedEvent<MasterDataUpdate>(status.Message, null));
            }
            else if (status.Finished)
            {
                Publish(new SyncUpdateEvent<MasterDataUpdate>("Updating database"));
                UpdateDatabase(AbsolutePathToDownloadedFile);
            }
            else if (status.Paused)
            {
                Publish(new SyncPausedEvent<MasterDataUpdate>(status.Message));
            }
            else
            {
                Publish(new SyncUpdateEvent<MasterDataUpdate>(status.Progress));
            }
        }

        /// <summary>
        /// Applies the zip, passing !User.IsNewUser and a read stream over the file; only success
        /// records the master-data sync time.
        /// </summary>
        private void UpdateDatabase(string filePath)
        {
            Result<object> result = MasterDataUpdater.ApplyUpdate(!User.IsNewUser,
                                                                  new FileStream(filePath, FileMode.Open));
            if (result.WasSuccessful())
            {
                Resolve<SyncLogRepository>().UpdateLastSyncTime(typeof(MasterDataUpdate));
                Publish(new SyncCompletedEvent<MasterDataUpdate>());
            }
            else
            {
                Publish(new SyncFailedEvent<MasterDataUpdate>(result.Message, result.Exception));
            }
        }

        /// <summary>
        /// Returns true for statuses 100 to 405. HttpWebRequest throws WebException for error
        /// statuses, so a 404 lands in the catch and returns false, while a 405 counts as valid.
        /// </summary>
        public bool UrlIsValid(string url)
        {
            try
            {
                var request = WebRequest.Create(url) as HttpWebRequest;
                request.Timeout = 5000; //set the timeout to 5 seconds to keep the user from waiting too long for the page to load
                request.Method = "HEAD"; //Get only the header information -- no need to download any content

                var response = request.GetResponse() as HttpWebResponse;
                var statusCode = (int)response.StatusCode;
                if (statusCode >= 100 && statusCode < 406) //Good requests
                {
                    return true;
                }
                if (statusCode >= 500 && statusCode <= 510) //Server Errors
                {
                    Console.WriteLine("The remote server has thrown an internal error. Url is not valid: {0}", url);
                    return false;
                }
            }
            catch (WebException ex)
            {
                // A 405 means the server refused HEAD but did answer, so the URL counts as valid.
                if (ex.Status == WebExceptionStatus.ProtocolError && ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.MethodNotAllowed)
                    return true;
                Console.WriteLine(ex);
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);

            }
            // Reached for statuses outside both ranges and after non-web exceptions.
            return false;
        }
    }
}

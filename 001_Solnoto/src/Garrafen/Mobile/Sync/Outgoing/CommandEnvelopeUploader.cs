/*
 * Uploads locally stored command envelopes, oldest first, to either a hub's local sync URL or the
 * login server URL. UploadPendingEnvelopes moves failed envelopes back to pending and then
 * processes batches until none remain. It publishes failure and completion events for the service
 * to relay. Each envelope is deleted after a confirmed upload or marked failed with a message. The
 * upload target depends on the hub-first setting and on the static ClerkId and Database. The
 * service sets those two fields, and ProcessEnvelope replaces ClerkId.
 */
using System;
using System.Linq;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Garrafen.Mobile.Core.Envelopes;
using Garrafen.Core.MasterData.Entities;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Garrafen.Core.Login;
using Garrafen.Mobile.Core.Settings;
using Garrafen.Core.Storage;
using Mobile.Common.Net;
using Newtonsoft.Json;
using Garrafen.Mobile.Core.Sync.Outgoing;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Garrafen.Mobile.Envelopes;
using Garrafen.Mobile.Core.Sync;
using Garrafen.Core.MasterData.Repositories;

namespace Garrafen.Mobile.Sync.Outgoing
{
    public class CommandEnvelopeUploader : NetworkAwareSyncService<MobileCommandEnvelope>
    {
        private readonly ICommandEnvelopeUploadClient commandEnvelopeUploadClient;
        private readonly IMobileCommandEnvelopeRepository localCommandEnvelopeRepository;
        private readonly SyncLogRepository syncLogRepository;
        private readonly AppSettingsRepository appSettingsRepo;
        private readonly Solnoto.Core.Repository.Master.CostCentreRepositories.IHubRepository hubRepository;
        private readonly IPurchasingClerkRepository clerkRepository;
        private readonly Garrafen.Core.Login.LoginSettingsRepository loginSettingsRepository;
        /// <summary>
        /// These are static so the upload service can set them before calling in; GetLocalApiUrl
        /// reads both of them.
        /// </summary>
        public static Guid ClerkId;
        public static Database Database;

        public CommandEnvelopeUploader(
            IMobileCommandEnvelopeRepository localCommandEnvelopeRepository,
            global::Mobile.Common.Net.IConnectivityMonitor connectivityMonitor,
            ICommandEnvelopeUploadClient commandEnvelopeUploadClient,
            SyncLogRepository syncLogRepository,
            AppSettingsRepository appSettingsRepo,
            IHubRepository hubRepository,
            IPurchasingClerkRepository clerkRepository,
            LoginSettingsRepository loginSettingsRepository) : base(connectivityMonitor)
        {
            this.localCommandEnvelopeRepository = localCommandEnvelopeRepository;
            this.commandEnvelopeUploadClient = commandEnvelopeUploadClient;
            this.syncLogRepository = syncLogRepository;
            this.appSettingsRepo = appSettingsRepo;
            this.hubRepository = hubRepository;
            this.clerkRepository = clerkRepository;
            this.loginSettingsRepository = loginSettingsRepository;
        }

        /// <summary>
        /// Returns true only when the EnableHubFirstSync setting exists and its value parses as a
        /// boolean true, such as "true" or "True"; a missing setting or a value like "yes" gives
        /// false.
        /// </summary>
        private bool UsesLocalSync()
        {
            var settings = appSettingsRepo.GetByKey(SettingsKeys.EnableHubFirstSync);
            if (settings == null)
                return false;
            bool enabled = false;
            bool.TryParse(settings.Value, out enabled);
            return enabled;
        }

        public void UploadPendingEnvelopes()
        {
            try
            {
                // Envelopes that failed at an earlier sync are tried again now.
                localCommandEnvelopeRepository.UpdateAllEnvelopesWithErrorToPending();
                // Ordering by DateLastUpdated sends the least recently updated envelopes first
                // within each batch.
                var localCommandEnvelopes = localCommandEnvelopeRepository.GetNextOutgoingBatch().OrderBy((coammand) => coammand.DateLastUpdated).ToList();
                Console.WriteLine("Envelopes to upload: {0}", localCommandEnvelopes.Count);
                // The batch is fetched again after each pass until none remain. Failed envelopes
                // stay marked as errors until the next sync, so they are not fetched again.
                while (localCommandEnvelopes.Any())
                {
                    Process(localCommandEnvelopes, (envelope, index) =>
                    {
                        ProcessEnvelope(envelope);
                    });
                    localCommandEnvelopes =
                      localCommandEnvelopeRepository.GetNextOutgoingBatch()
                      .OrderBy((coammand) => coammand.DateLastUpdated)
                      .ToList();
                }
                // This is reached only when no exception escapes the loop, so a failed run leaves
                // the last sync time unchanged.
                syncLogRepository.UpdateLastSyncTime(typeof(MobileCommandEnvelope));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                PublishFailureEvent(e, String.Format("command upload failed due to: {0}", e.Message));
            }
            // This call sits outside the try block, so a completion event is published after a
            // failure as well.
            PublishCompletedEvent();
        }

        String GetLocalApiUrl()
        {
            if (UsesLocalSync())
            {
                // ClerkId must already be set; the parent of that cost centre identifies the hub,
                // which is looked up in the static Database.
                var costCenter = clerkRepository.GetById(ClerkId, false);
                var parentCostcentre = costCenter.ParentCostCentre.Id;
                var hub = hubRepository.GetByMobileHub(Database, parentCostcentre);
                // LocalSyncUrl can hold a comma-separated list. With one entry, that entry is
                // used; with more, the second entry is used. "api/" is appended in both cases.
                // With no hub stored for the parent cost centre, the server URL is used, as when
                // hub-first sync is off.
                string[] urls = hub?.LocalSyncUrl.Split(',');
                if (urls == null)
                    return loginSettingsRepository.GetSettings().ServerUrl;
                if (urls.Length == 1)
                    return urls[0] + "api/";
                else
                    return urls[1] + "api/";
            }
            else
            {
                var loginSettings = loginSettingsRepository.GetSettings();
                return loginSettings.ServerUrl;
            }
        }
            /// <summary>
            /// Pings the URL resolved the same way as the upload URL, so a false result skips the
            /// whole upload run.
            /// </summary>
            public bool CanMakeApiRequest()
        {
            return commandEnvelopeUploadClient.PingServerEndPoint(GetLocalApiUrl());
 
        }
        private void ProcessEnvelope (MobileCommandEnvelope localCommandEnvelope)
        {
            try
            {
                var deserializedEnvelope = JsonConvert.DeserializeObject<CommandEnvelope>(localCommandEnvelope.Contents);
                // Replacing ClerkId here means that this upload, and later URL lookups, use the
                // hub of the cost centre that generated the envelope.
                ClerkId = deserializedEnvelope.GeneratedByCostCentre.Id;
                var response = commandEnvelopeUploadClient.UploadCommandEnvelope(localCommandEnvelope, GetLocalApiUrl());
                // An envelope counts as sent only when the reply text is exactly "Envelope
                // Processed", ignoring surrounding whitespace. Any other reply marks it failed.
                if (response.WasSuccessful && response.Result.Trim().Equals("Envelope Processed"))
                {
                    // The envelope is marked sent and then deleted, so it leaves local storage and
                    // cannot come back in a later batch.
                    localCommandEnvelopeRepository.MarkAsSent(localCommandEnvelope.Id);
                    localCommandEnvelopeRepository.Delete(localCommandEnvelope);             
                }
                else
                {
                    // The failure message keeps the server's result, error info and result info on
                    // separate lines for later inspection.
                    var errorMessage = String.Format("Error response returned from server when uploading Transaction: \n\n{0}\n{1}\n{2}", response.Result, response.ErrorInfo, response.ResultInfo);
                    MarkAsFailed(localCommandEnvelope, errorMessage);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // An exception marks the envelope failed in the same way as a bad reply, and also
                // publishes a failure event carrying the exception message.
                HandleFailure(localCommandEnvelope, e);
                PublishFailureEvent(e, String.Format("command upload failed due to: {0}", e.Message));
            }
            // This runs after both success and failure; the update text is the size of the next
            // outgoing batch, for example "3".
            PublishUpdateEvent(localCommandEnvelopeRepository.GetNextOutgoingBatch().Count.ToString());
        }

        private void Delete()
        {
            var readyforDeleteItems = localCommandEnvelopeRepository.GetAllReadyForDelete();
            foreach(var readyforDeleteItem in readyforDeleteItems)
            {
                localCommandEnvelopeRepository.Delete(readyforDeleteItem);
            }
        }

        /// <summary>
        /// The stored message names the envelope's DocumentId and includes the full exception text,
        /// not just its message.
        /// </summary>
        protected override void HandleFailure(MobileCommandEnvelope currentItem, Exception exception)
        {
            var errorMessage = String.Format("Error while processing Transcation with ID {0}: \n\n{1}",
                                    currentItem.DocumentId, exception);
            MarkAsFailed(currentItem, errorMessage);
        }

        void MarkAsFailed(MobileCommandEnvelope localCommandEnvelope, string errorMessage)
        {
            localCommandEnvelopeRepository.MarkAsFailed(localCommandEnvelope.Id, errorMessage);
        }
    }
}

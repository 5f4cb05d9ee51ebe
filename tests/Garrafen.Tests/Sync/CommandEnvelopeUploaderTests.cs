/*
 * Checks the command envelope uploader against a back end kept in memory. A refused envelope stays
 * queued with Error status and is sent again at the next sync. With hub-first sync on and no hub
 * stored for the clerk's hub, the envelope goes to the server URL from the login settings. Each
 * test builds a fresh database in a temp file, queues one envelope with the Queue helper and calls
 * UploadPendingEnvelopes directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Garrafen.Core.Login;
using Garrafen.Mobile.Login;
using Garrafen.Core.Storage;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Mobile.Core.Envelopes;
using Garrafen.Mobile.Core.Settings;
using Garrafen.Mobile.Core.Sync;
using Garrafen.Mobile.Core.Sync.Outgoing;
using Garrafen.Mobile.Envelopes;
using Garrafen.Mobile.Sync.Outgoing;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Xunit;

namespace Garrafen.Tests.Sync
{
    /// <summary>
    /// The uploader's clerk id and database are static, as the upload service sets them, so these
    /// run apart from the app's jobs.
    /// </summary>
    [Collection("app")]
    public class CommandEnvelopeUploaderTests
    {
        /// <summary>
        /// A back end that refuses every envelope until it is told to take them.
        /// </summary>
        private class BackEnd : ICommandEnvelopeUploadClient
        {
            /// <summary>
            /// Takes only chooses the Result text while WasSuccessful is always true, so the Error
            /// status the first test expects comes from the Result string alone.
            /// </summary>
            public bool Takes { get; set; }

            /// <summary>
            /// Uploads counts the calls and Url keeps the last base URL, so tests can see how many
            /// sends happened and where they went.
            /// </summary>
            public int Uploads { get; private set; }

            public string Url { get; private set; }

            public bool PingServerEndPoint(string baseUrl)
            {
                // The server is always reported as reachable, so every sync goes on to the upload.
                return true;
            }

            public UploadEnvelopeResponse UploadCommandEnvelope(MobileCommandEnvelope envelope, string baseUrl)
            {
                Uploads++;
                Url = baseUrl;
                return new UploadEnvelopeResponse { WasSuccessful = true, Result = Takes ? "Envelope Processed" : "Envelope Failed" };
            }
        }

        /// <summary>
        /// Saves a loopback server URL on port 1 into the login settings, then queues one envelope
        /// for a field acquisition document generated by the given cost centre.
        /// </summary>
        private static MobileCommandEnvelopeRepository Queue(Database database, CostCentreRef generatedBy)
        {
            new LoginSettingsRepository(database).Save(new LoginSettings { ServerUrl = "http://127.0.0.1:1/" });
            var queue = new MobileCommandEnvelopeRepository(database);
            queue.Save(new CommandEnvelope
            {
                Id = Guid.NewGuid(),
                ParentDocument = new DocumentRef { Id = Guid.NewGuid(), DocumentType = DocumentType.FieldAcquisitionDocument },
                GeneratedByCostCentre = generatedBy
            });
            return queue;
        }

        [Fact]
        public void ARefusedEnvelopeIsKeptAndSentAgainAtTheNextSync()
        {
            var database = new Database(new TempFolder());
            var queue = Queue(database, new CostCentreRef { Id = Guid.NewGuid() });
            var backEnd = new BackEnd();
            var uploader = new CommandEnvelopeUploader(queue, null, backEnd, new SyncLogRepository(database),
                new AppSettingsRepository(database), null, null, new LoginSettingsRepository(database));

            // The first sync runs on a background thread joined for ten seconds, so a sync that
            // never returns fails the test instead of hanging the run.
            var sync = new Thread(uploader.UploadPendingEnvelopes) { IsBackground = true };
            sync.Start();
            Assert.True(sync.Join(TimeSpan.FromSeconds(10)), "the sync never ended");
            Assert.Equal(1, backEnd.Uploads);
            // The refused envelope is still in the queue, marked Error.
            Assert.Equal(RoutingStatus.Error, queue.GetAll(false).Single().RoutingStatus);

            // Once the back end takes the envelope, the second sync sends it again (two uploads in
            // all) and empties the queue.
            backEnd.Takes = true;
            uploader.UploadPendingEnvelopes();
            Assert.Equal(2, backEnd.Uploads);
            Assert.Empty(queue.GetAll(false));
        }

        [Fact]
        public void WithHubFirstSyncAndNoHubStoredForTheClerksHubEnvelopesGoToTheServer()
        {
            var database = new Database(new TempFolder());
            // Hub-first sync is switched on through the app settings store.
            new AppSettingsRepository(database).Save(new AppSettings { Id = Guid.NewGuid(), Key = SettingsKeys.EnableHubFirstSync, Value = "true" });
            var clerks = new MobilePurchasingClerkRepository(database);
            // The clerk's parent hub has a new id and no hub with that id is saved; the clerk also
            // has no routes.
            var clerk = new PurchasingClerk(Guid.NewGuid()) { ParentCostCentre = new CostCentreRef { Id = Guid.NewGuid() }, PurchasingClerkRoutes = new List<PurchasingClerkRoute>() };
            clerks.Save(clerk);
            var queue = Queue(database, clerk.GetMasterDataRef());
            var backEnd = new BackEnd { Takes = true };
            // The uploader's Database is static, so setting it here reaches every uploader until
            // another test changes it.
            CommandEnvelopeUploader.Database = database;
            var uploader = new CommandEnvelopeUploader(queue, null, backEnd, new SyncLogRepository(database),
                new AppSettingsRepository(database), new HubRepository(database), clerks, new LoginSettingsRepository(database));

            uploader.UploadPendingEnvelopes();
            // With no hub to send to, the upload uses the login settings' server URL saved by
            // Queue.
            Assert.Equal("http://127.0.0.1:1/", backEnd.Url);
            Assert.Empty(queue.GetAll(false));
        }
    }
}

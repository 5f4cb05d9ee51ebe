/*
 * Runs the outgoing envelope upload in the background and relays the uploader's status messages
 * through Publish. Created resolves the uploader and subscribes to its updates. Each intent fills
 * the uploader's static clerk ID and database, pings the upload endpoint, and uploads the pending
 * envelopes only when the ping succeeds.
 */
using System;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Core.Storage;
using Android.App;
using Android.Content;
using Mobile.Common;
using Mobile.Common.Core;
using Garrafen.Mobile.Envelopes;
using Solnoto.Core.Repository.Master.CostCentreRepositories;


namespace Garrafen.Mobile.Sync.Outgoing
{
    [Service]
    public class CommandEnvelopeUploadService : BaseIntentService<MobileUser>
    {

        private CommandEnvelopeUploader commandEnvelopeUploader;
        public override void Created()
        {
            commandEnvelopeUploader = Resolve<CommandEnvelopeUploader>();
            commandEnvelopeUploader.StatusUpdate += OnStatusUpdate;
        }

        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                // The clerk lookup runs only while the static ID is still empty; once this code or
                // ProcessEnvelope sets it, the ID is kept.
                if (CommandEnvelopeUploader.ClerkId == Guid.Empty)
                {
                    var database = Resolve<Database>();
                    var clerk = Resolve<IPurchasingClerkRepository>().GetByUserId(database, User.Id);
                    CommandEnvelopeUploader.ClerkId = clerk.Id;
                }
                // This must be set before the ping, because GetLocalApiUrl passes it to the hub
                // lookup.
                CommandEnvelopeUploader.Database = Resolve<Database>();
                if (commandEnvelopeUploader.CanMakeApiRequest())
                {
                    commandEnvelopeUploader.UploadPendingEnvelopes();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
        void OnStatusUpdate(object update)
        {
            Publish(update);
        }
    }
}

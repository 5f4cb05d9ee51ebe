using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Garrafen.Core.Login;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Core.Sync;
using Garrafen.Mobile.Envelopes;
using Garrafen.Mobile.Sync;
using Garrafen.Mobile.Sync.Incoming;
using Garrafen.Mobile.Sync.Outgoing;
using Mobile.Common.Core;

namespace Garrafen.Mobile.SidePanel.Sync
{
    /// <summary>
    /// Side panel tab that downloads master data and uploads the queued transactions on demand.
    /// Each shows when it last synced and what its sync events report while the view exists.
    /// </summary>
    public class SidePanelSyncFragment : NestedFragment<MobileUser>
    {
        private TextView _masterDataLastSyncText;
        private TextView _masterDataStatusText;
        private TextView _transactionsLastSyncText;
        private TextView _transactionsStatusText;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            // Both sections use the same ids, so each view is looked up inside its own section.
            var masterData = parent.FindViewById<View>(Resource.Id.inbound_masterdata_sync);
            var transactions = parent.FindViewById<View>(Resource.Id.outbound_transactions_sync);

            _masterDataLastSyncText = masterData.FindViewById<TextView>(Resource.Id.last_update_time);
            _masterDataStatusText = masterData.FindViewById<TextView>(Resource.Id.sync_status_message);
            _transactionsLastSyncText = transactions.FindViewById<TextView>(Resource.Id.last_update_time);
            _transactionsStatusText = transactions.FindViewById<TextView>(Resource.Id.sync_status_message);

            masterData.FindViewById<Button>(Resource.Id.sync_now_button).Click +=
                (sender, args) => StartSync(typeof(MasterDataDownloadService), _masterDataStatusText);
            transactions.FindViewById<Button>(Resource.Id.sync_now_button).Click +=
                (sender, args) => StartSync(typeof(CommandEnvelopeUploadService), _transactionsStatusText);

            ShowLastSyncTimes();
            App.Register(this);
        }

        public override void OnDestroyView()
        {
            App.Unregister(this);
            base.OnDestroyView();
        }

        private void StartSync(Type service, TextView statusText)
        {
            statusText.Text = "Starting...";
            Activity.StartService(new Intent(Activity, service));
        }

        /// <summary>
        /// Reads the sync log. Master data synced before the log existed falls back to the time the
        /// login settings keep for it.
        /// </summary>
        private void ShowLastSyncTimes()
        {
            var database = Resolve<Database>();
            var masterDataLog = database.Find<SyncLog>(typeof(MasterDataUpdate).Name);
            var transactionsLog = database.Find<SyncLog>(typeof(MobileCommandEnvelope).Name);

            var masterDataTime = masterDataLog?.LastSyncTime
                                 ?? Resolve<LoginSettingsRepository>().GetSettings()?.LastSyncTime
                                 ?? DateTime.MinValue;
            _masterDataLastSyncText.Text = LastSyncText(masterDataTime);
            _transactionsLastSyncText.Text = LastSyncText(transactionsLog?.LastSyncTime ?? DateTime.MinValue);
        }

        private static string LastSyncText(DateTime time)
        {
            return time == DateTime.MinValue
                ? "Last sync: never"
                : string.Format("Last sync: {0}", time.ToString("dd-MM-yyyy HH:mm"));
        }

        /// <summary>
        /// Sync events may arrive off the UI thread, so the views are set through RunOnUiThread.
        /// </summary>
        public void OnEvent(SyncUpdateEvent<MasterDataUpdate> update)
        {
            Activity.RunOnUiThread(() => { _masterDataStatusText.Text = update.Message; });
        }

        public void OnEvent(SyncFailedEvent<MasterDataUpdate> failure)
        {
            Activity.RunOnUiThread(() => { _masterDataStatusText.Text = failure.Message; });
        }

        /// <summary>
        /// The sync log is written before completion is published, so the times shown are read
        /// from it.
        /// </summary>
        public void OnEvent(SyncCompletedEvent<MasterDataUpdate> completed)
        {
            Activity.RunOnUiThread(() =>
            {
                _masterDataStatusText.Text = "Sync Complete";
                ShowLastSyncTimes();
            });
        }

        public void OnEvent(SyncUpdateEvent<MobileCommandEnvelope> update)
        {
            Activity.RunOnUiThread(() => { _transactionsStatusText.Text = update.Message; });
        }

        public void OnEvent(SyncFailedEvent<MobileCommandEnvelope> failure)
        {
            Activity.RunOnUiThread(() => { _transactionsStatusText.Text = failure.Message; });
        }

        public void OnEvent(SyncCompletedEvent<MobileCommandEnvelope> completed)
        {
            Activity.RunOnUiThread(() =>
            {
                _transactionsStatusText.Text = "Sync Complete";
                ShowLastSyncTimes();
            });
        }
    }
}

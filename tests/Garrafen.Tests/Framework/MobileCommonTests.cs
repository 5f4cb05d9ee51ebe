/*
 * Exercises the application object's typed value store and its event bus, the acquisition list
 * adapter's paging, and the transactor's rollback. Each check goes through the app's own classes
 * with no screen running.
 */
using System;
using System.Linq;
using Android.App;
using Garrafen.Core;
using Garrafen.Core.Error;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Garrafen.Mobile;
using Garrafen.Mobile.Centres;
using Garrafen.Mobile.Sync;
using Mobile.Common.Storage;
using Xunit;

namespace Garrafen.Tests.Framework
{
    /// <summary>
    /// The framework rules the app's screens rest on, through the app's own classes.
    /// </summary>
    public class MobileCommonTests
    {
        private class Subscriber
        {
            public int Completed;

            public void OnEvent(SyncCompletedEvent<MobileUser> completed)
            {
                Completed++;
            }
        }

        [Fact]
        public void ValuesAreKeptAndReplacedByTypeAndEventsReachOnlyRegisteredSubscribers()
        {
            var app = new GarrafenApplication();
            app.Put("first");
            // A second Put of the same type replaces the first, so Get returns "second".
            app.Put("second");
            app.Put(Guid.Empty, typeof(Guid));
            Assert.Equal("second", app.Get<string>());
            app.Remove<string>();
            Assert.Null(app.Get<string>());
            // Nothing is stored for int, so Get hands back the default it was given, 42.
            Assert.Equal(42, app.Get(42));

            var registered = new Subscriber();
            var unregistered = new Subscriber();
            app.Register(registered);
            app.Register(unregistered);
            app.Unregister(unregistered);
            app.Publish(new SyncCompletedEvent<MobileUser>());
            // The subscriber handles only the completed event, so publishing the failed event
            // changes no count.
            app.Publish(new SyncFailedEvent<MobileUser>());

            Assert.Equal(1, registered.Completed);
            Assert.Equal(0, unregistered.Completed);
        }

        [Fact]
        public void AListAdapterPagesThroughItsDataSourceAsTheListScrolls()
        {
            var purchases = Enumerable.Range(1, 30).Select(i => new MobileAcquisitionTransactionEntry { Weight = i }).ToList();
            var adapter = new AcquisitionListAdapter(new Activity(), () => { });

            adapter.Initialise(new AcquisitionPurchaseDatasource(purchases));
            var firstPage = adapter.Count;
            // The scroll reports first visible row 0, with the visible count and the total both
            // equal to the first page size. The last loaded row is then on screen, so the adapter
            // fetches the rest and reaches 30 rows.
            adapter.OnScroll(null, 0, firstPage, firstPage);

            Assert.True(firstPage < 30);
            Assert.Equal(30, adapter.Count);
            // Weights run from 1 to 30, so row 29 weighs 30.
            Assert.Equal(30m, adapter.GetItem(29).Weight);
        }

        [Fact]
        public void AFailedTransactionIsRolledBackAndReported()
        {
            var database = new Database(new TempFolder());
            var result = new Transactor(database).Transact(() =>
            {
                database.Insert(new UncaughtExceptionLogEntry(new InvalidOperationException("kept?")));
                throw new InvalidOperationException("power cut");
            });

            Assert.False(result.WasSuccessful());
            Assert.Equal("power cut", result.Message);
            // The insert made inside the failing action is undone with it, so the log table stays
            // empty.
            Assert.Empty(database.GetAll<UncaughtExceptionLogEntry>());
        }
    }
}

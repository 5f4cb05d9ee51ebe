/*
 * Builds the reports section of the side panel from a fixed list of entry definitions. Each
 * definition pairs an icon and a name with an action, which stores a ReportType in App state and
 * then shows a report fragment. CreateChildViews builds the list and its click handler before it
 * resolves the database. RefreshItems turns the definitions into list items with counts and
 * replaces the adapter contents. It runs when the fragment resumes and again after a sync
 * completes. A click marks the row as selected, runs that row's action with this fragment, and
 * closes the navigation drawer.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.App;
using Garrafen.Mobile.Envelopes;
using Garrafen.Mobile.Sync;
using Garrafen.Core.MasterData.Entities;
using Mobile.Common.Core;
using Solnoto.Mobile.Core.Reports;
using Garrafen.Mobile.Reports.AcquisitionReport.Centres;
using Garrafen.Core.Storage;
using Debug = System.Diagnostics.Debug;

namespace Garrafen.Mobile.SidePanel.Reports
{
    public class SidePanelReportsFragment : NestedFragment<MobileUser>
    {
        private Database database;

        /// <summary>
        /// Each action puts the ReportType in App state before it shows the target, so the screen
        /// that opens can read which report was chosen; the dispatch report and close-of-day
        /// dispatch entries open the same CloseRoutesDispatchFragment and differ only by that
        /// stored ReportType.
        /// </summary>
        private readonly List<NavigationItemsDefiniton<SidePanelReportsFragment>> itemDefinitons = new List<NavigationItemsDefiniton<SidePanelReportsFragment>>
            {
                new NavigationItemsDefiniton<SidePanelReportsFragment>{ IconId = Resource.Drawable.fieldday_purchases, NameId = Resource.String.main_Purchesesreport,Action = fragment =>
                                                                   {
                                                                       fragment.Activity.App.Put(ReportType.PurchaseReport, typeof(ReportType));
                                                                       fragment.Activity.Show(typeof(CentrePurchasesFragment));
                                                                   },CountQuery = ""},

                new NavigationItemsDefiniton<SidePanelReportsFragment>{ IconId = Resource.Drawable.dispatch, NameId = Resource.String.id_dispatchreport,Action = fragment =>
                                                                   {
                                                                       fragment.Activity.App.Put(ReportType.DispatchReport, typeof(ReportType));
                                                                       fragment.Activity.Show(typeof(Garrafen.Mobile.Reports.CloseOfDayDispatch.Routes.CloseRoutesDispatchFragment));
                                                                   },CountQuery = ""},

                new NavigationItemsDefiniton<SidePanelReportsFragment>{ IconId = Resource.Drawable.eod_purchases, NameId = Resource.String.MainCollection_CloseOfDayPurchaseReport,Action = fragment =>
                                                                   {
                                                                       fragment.Activity.App.Put(ReportType.CloseOfDayPurchaseReport, typeof(ReportType));
                                                                       fragment.Activity.Show(typeof(CentrePurchasesFragmentCloseOfDay));
                                                                   },CountQuery = ""},


                new NavigationItemsDefiniton<SidePanelReportsFragment>{ IconId = Resource.Drawable.eod_purchases, NameId = Resource.String.main_CloseOfDayDispatchReport,Action = fragment =>
                                                                   {
                                                                       fragment.Activity.App.Put(ReportType.CloseOfDayDispatchReport, typeof(ReportType));
                                                                       fragment.Activity.Show(typeof(Garrafen.Mobile.Reports.CloseOfDayDispatch.Routes.CloseRoutesDispatchFragment));
                                                                   },CountQuery = ""},
            };

        /// <summary>
        /// Set in SetupNavigationList and refilled by RefreshItems, so SetupNavigationList must run
        /// before any refresh.
        /// </summary>
        private NavigationListAdapter<SidePanelReportsFragment> navigationListAdapter;



        public override void CreateChildViews(View parent, Bundle bundle)
        {
            SetupNavigationList(parent);
            // Needed only by RefreshItems for entries that have a non-empty CountQuery.
            database = this.Resolve<Database>();
        }

        private void SetupNavigationList(View parent)
        {
            ListView listView = parent.FindViewById<ListView>(Resource.Id.vnavigation);
            // The local alias is captured by the click handler below, which reads rows and
            // selection state from it.
            var adapter = navigationListAdapter = new NavigationListAdapter<SidePanelReportsFragment>(this.Activity);
            listView.Adapter = adapter;
            listView.ItemClick += (sender, args) =>
                                      {
                                          adapter.SelectedPosition = args.Position;
                                          // Redraws the visible rows so the new SelectedPosition
                                          // takes effect right away.
                                          listView.InvalidateViews();
                                          var item = adapter.GetItem(args.Position);
                                          // The action receives this fragment so it can reach
                                          // Activity, App state and navigation.
                                          item.Action.Invoke(this);
                                          this.Activity.CloseNavigationDrawer();
                                      };
        }

        protected override void Resumed()
        {
            base.Resumed();
            RefreshItems();
        }

        public void OnEvent(SyncCompletedEvent<MobileCommandEnvelope> completed)
        {
            // Adapter changes must happen on the UI thread, so the refresh is posted there instead
            // of running on the thread that raised the event.
            Activity.RunOnUiThread(RefreshItems);
        }

        private void RefreshItems()
        {
            var items = new List<NavigationItem<SidePanelReportsFragment>>();
            itemDefinitons.ForEach(i =>
            {
                int count;
                // An empty query means no count: -1 is stored and the database is skipped. With
                // the four definitions above, every count is -1 and no query runs.
                if(i.CountQuery == string.Empty)
                {
                    count = -1;
                }
                else
                {
                    // Runs the definition's SQL and uses its single scalar result as the badge
                    // count.
                    count = database.ExecuteScalar<int>(i.CountQuery);
                }
                 
                items.Add(new NavigationItem<SidePanelReportsFragment>(i.IconId, i.NameId, i.Action, count));
            });

            // Clear before AddAll replaces the rows; without it, each resume or sync would append
            // another copy of every entry.
            navigationListAdapter.Clear();
            navigationListAdapter.AddAll(items);
        }
    }
}

/*
 * Fragment that lists dispatched weight per centre, with a grand total. The figures are aggregated
 * from stored dispatch summaries. The list can be narrowed by a chosen day and by search text, and
 * each new filter rebuilds the list. Tapping a centre stores its id and the day filter in the app
 * and opens the vehicle report.
 */
using Garrafen.Core.Centre;
using Garrafen.Core.Dispatch;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Mobile.Reports.Base.Centres;
using Garrafen.Mobile.Reports.DispatchReport.VehicleReport;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Garrafen.Mobile.Reports.DispatchReport.Centres
{
    public class DispatchCentresReportFragmet : CentresReportFragment
    {
        private ListView centresListView;
        private TextView totalWeightCentresTextView;
        private DispatchCentresReportAdapter listAdapter;
        private DateTime _selectedDate;
        private EventHandler<AdapterView.ItemClickEventArgs> itemClickHandler;

        public override void CreateChildViews(View parent, Android.OS.Bundle bundle)
        {
            centresListView = parent.FindViewById<ListView>(Resource.Id.centresListView);
            totalWeightCentresTextView = parent.FindViewById<TextView>(Resource.Id.totalWeightCentresTextView);
            // The first load uses no day filter and no search text.
            SetUpCenters(default, "");
            SetupSearch(Resource.Id.searchVehicles);
            SetTitle("Centres");
        }

        /// <summary>
        /// All summaries are reloaded and refiltered on every call, so the adapter, the total and
        /// the click handler are rebuilt each time.
        /// </summary>
        private void SetUpCenters(DateTime dateTime = default, string search = "")
        {
            DispatchSummaryRepository summaryRepository = Resolve<DispatchSummaryRepository>();
            List<Garrafen.Core.Reports.DispatchReports.AgregateDispatchSummary> dispatchSummaries = summaryRepository.GetAll();
            // A default date means no day filter; otherwise only the dispatches of that calendar
            // day are kept.
            if (dateTime != default(DateTime))
                dispatchSummaries = dispatchSummaries.Where(s => s.TimeStamp.Date == dateTime.Date).ToList();
            // Every loading of every kept dispatch.
            var loadingsummaries = dispatchSummaries.SelectMany(s => s.LoadingsSummaryList).ToList();
            // Whitespace-only search text keeps every centre; otherwise the centres whose name holds
            // the text as typed, in any case.
            if (!string.IsNullOrEmpty(search.Trim()))
                loadingsummaries = loadingsummaries.Where(s => Regex.IsMatch(s.CenterName, Regex.Escape(search), RegexOptions.IgnoreCase)).ToList();
            
            List<CenterTransactionDetails> centrelists = new List<CenterTransactionDetails>();
            var summarylist = new List<Garrafen.Core.Reports.DispatchReports.LoadingSummary>();
            // One row per distinct centre id, holding the first matching loading's name and the
            // sum of its loadings. For example, loadings A 100, A 50 and B 30 give rows A 150 and
            // B 30.
            var centreids = loadingsummaries.Select(summary => summary.CentreId).Distinct().ToList();
            centreids.ForEach(s =>
            {
                var centretransations = new CenterTransactionDetails
                {
                    CenterName = loadingsummaries.FirstOrDefault(i => i.CentreId == s)?.CenterName,
                    CentreId = s,
                    Weight = loadingsummaries.Where(d => d.CentreId == s).Sum(d => d.Totalweight)
                };
                centrelists.Add(centretransations);
            });


            listAdapter = new DispatchCentresReportAdapter(Activity, centrelists);
            // The total covers the same filtered loadings as the rows, so it equals the sum of the
            // rows: 180 in the example above.
            decimal totalweight = loadingsummaries.Sum(d => d.Totalweight);
            totalWeightCentresTextView.Text = $"{totalweight} (Total KG)";
            centresListView.Adapter = listAdapter;

            // The previous handler is detached because this method runs again on every search and
            // date change; without this, one tap would fire every handler added so far.
            if (itemClickHandler != null)
                centresListView.ItemClick -= itemClickHandler;
            // The handler captures the dateTime of this call, which is default when no day was
            // chosen. It stores the centre id, opens the vehicle report, and then stores that
            // date.
            itemClickHandler = delegate (object sender, AdapterView.ItemClickEventArgs args)
            {

                var selectedItem = listAdapter.GetItem(args.Position);
                App.Put(selectedItem.CentreId);
                Activity.Show(typeof(VehicleReportFragment));

                App.Put(dateTime);
            };
            centresListView.ItemClick += itemClickHandler;
        }

        /// <summary>
        /// Every menu item opens the date picker and is reported as handled.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            ShowDatePickerDialog();
            return true;
        }

        /// <summary>
        /// Search keeps the last accepted date, so both filters apply together.
        /// </summary>
        protected override void OnSearch(string text)
        {
            SetUpCenters(_selectedDate, text);
        }
        private void ShowDatePickerDialog()
        {
            DateTime currently = DateTime.Now;
            // The picker takes a zero-based month, so one is subtracted; it opens on the current
            // date.
            var dialog = new DatePickerDialog(Context, OnDateSelected, currently.Year, currently.Month - 1, currently.Day);
            dialog.Show();
        }

        void OnDateSelected(object sender, DatePickerDialog.DateSetEventArgs e)
        {

            var selectedDate = e.Date;



            try
            {
                String dat;
                dat = selectedDate.ToString("dd-MM-yyyy");



                // Only today or earlier is accepted. _selectedDate changes only here, so a
                // rejected date leaves the earlier filter in place.
                if (selectedDate <= DateTime.Today && selectedDate != default)
                {

                    SetTitle($"Centres \n{dat}");
                    // A newly chosen date reloads with empty search text, which drops any search
                    // filter.
                    SetUpCenters(selectedDate);
                    _selectedDate = selectedDate;
                }
                else
                {

                    Toast.MakeText(Context, "Please Select a date before today.", ToastLength.Long).Show();

                }
            }
            catch (FormatException)
            {
            }
        }
    }
}

/*
 * Lists the farmers who delivered at a centre, built from the CentreReport held in App.
 * SetupFarmers keeps only the entries from the report's date when one is set. GetFarmers turns the
 * entries into one MobileFarmer per farmer, with weight totals stored in spare string fields, and
 * search text then narrows the list. Tapping a farmer stores the farmer id and the report date in
 * App and opens FarmerTransactionsFragment. Each search reruns the whole setup with a new adapter
 * and click handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.OS;
using Android.Views;
using Android.Widget;
using Mobile.Common;
using Mobile.Common.Core;
using Garrafen.Core;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Mobile.Centres;
using Garrafen.Mobile.Reports.AcquisitionReport.FarmerTransactions;

namespace Garrafen.Mobile.Reports.Base.Centres.Farmers
{
    public class FarmersReportFragment : NestedFragment<MobileUser>, AdapterView.IOnItemClickListener
    {
        private FarmerReportListAdapter adapter;
        private ListView farmersList;
        protected List<MobileFarmer> farmers;
        protected Button CloseCenterButton;
        protected Guid centreid;
        private EventHandler<AdapterView.ItemClickEventArgs> _itemClick;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            SetTitle(2131165362);
            SetupSearch(2131165369);

            CloseCenterButton = parent.FindViewById<Button>(2131493041);
            farmersList = parent.FindViewById<ListView>(2131493077);
            // Hidden here; subclasses such as the close-of-day report make it visible.
            CloseCenterButton.Visibility = ViewStates.Gone;
            SetupFarmers();
        }

        private void SetupFarmers(string search = "")
        {
            CentreReport centreReportAquisitions = App.Get<CentreReport>(null);
            DateTime farmerReportDate = App.Get<DateTime>(default(DateTime));

            List<MobileAcquisitionTransactionEntry> aquisitionEntries = new List<MobileAcquisitionTransactionEntry>();

            // With no CentreReport the list is empty and centreid keeps its previous value, which
            // starts as Guid.Empty.
            if (centreReportAquisitions != null)
            {
                centreid = centreReportAquisitions.CentreId;
                aquisitionEntries = centreReportAquisitions.AquisitionEntries;

                if (centreReportAquisitions.Date != default(DateTime))
                {
                    // Compares calendar dates only. An entry updated at 16:40 on the report's date
                    // is kept; one from the day before is dropped.
                    aquisitionEntries = aquisitionEntries.Where(entry => entry.DateLastUpdated.Date == centreReportAquisitions.Date.Date).ToList();
                }
            }

            adapter = new FarmerReportListAdapter(Activity);
            List<MobileFarmer> dataSource = GetFarmers(aquisitionEntries);

            // An empty or all-space search keeps every farmer; otherwise a farmer is kept when the
            // text matches, case-insensitively, either the name or the code.
            if (!string.IsNullOrEmpty(search.Trim()))
            {
                // The search text is taken as typed, not as a pattern, and matches anywhere in the
                // name or code.
                dataSource = dataSource.Where(farmr => Regex.IsMatch(farmr.FullName, Regex.Escape(search), RegexOptions.IgnoreCase)
                    || Regex.IsMatch(farmr.Code, Regex.Escape(search), RegexOptions.IgnoreCase)).ToList();
            }

            adapter.Initialise(new FarmerDatasource(dataSource));
            farmersList.Adapter = adapter;
            farmersList.SetOnScrollListener(adapter);
            // The handler of the previous setup is replaced, so one tap opens one screen.
            farmersList.ItemClick -= _itemClick;
            // The handler captures this setup's adapter and report, so a position maps to the
            // filtered list the user sees.
            _itemClick = (object sender, AdapterView.ItemClickEventArgs args) =>
            {
                MobileFarmer farmer = adapter.GetItem(args.Position);
                // Removes any MobileCooperative from App before the transactions screen opens.
                App.Remove<MobileCooperative>();
                App.Put(farmer.Id, typeof(Guid));

                // Stores null under the DateTime key when there is no CentreReport.
                App.Put(centreReportAquisitions?.Date, typeof(DateTime));
                Activity.Show(typeof(FarmerTransactionsFragment));
            };
            farmersList.ItemClick += _itemClick;
        }

        /// <summary>
        /// Makes one MobileFarmer per distinct FarmerId, in the order first seen. Name and code
        /// come from the first matching entry's Farmer, so every entry needs a non-null Farmer.
        /// PersonalDetailsMobileNo holds the sum of NetWeight and PostalAddressPostalCode holds the
        /// sum of Weight, both as strings. For example, entries with net weights 10 and 15 give
        /// "25".
        /// </summary>
        private List<MobileFarmer> GetFarmers(List<MobileAcquisitionTransactionEntry> farmeraquisitions, string text = "")
        {
            var farmers = new List<MobileFarmer>();
            var distinctFarmers = farmeraquisitions.Select(entry => entry.FarmerId).Distinct().ToList();
            distinctFarmers.ForEach(item =>
            {
                var farmer = new MobileFarmer()
                {
                    Id = item,
                    PersonalDetailsFirstName = farmeraquisitions.Where(entry => entry.FarmerId == item).Select(i => i.Farmer.PersonalDetailsFirstName).FirstOrDefault(),
                    Code = farmeraquisitions.Where(entry => entry.FarmerId == item).Select(e => e.Farmer.Code).FirstOrDefault(),
                    PersonalDetailsMobileNo = farmeraquisitions.Where(entry => entry.FarmerId == item).Sum(s => s.NetWeight).ToString(),
                    PersonalDetailsSurname = farmeraquisitions.Where(entry => entry.FarmerId == item).Select(i => i.Farmer.PersonalDetailsSurname).FirstOrDefault(),
                    PostalAddressPostalCode = farmeraquisitions.Where(entry => entry.FarmerId == item).Where(w => w.FarmerId == item).Sum(entry => entry.Weight).ToString()
                };
                farmers.Add(farmer);
            });

            return farmers;
        }

        /// <summary>
        /// Taps are handled by the ItemClick handler that SetupFarmers attaches, not by this
        /// method.
        /// </summary>
        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
        }

        /// <summary>
        /// Rebuilds the list from App's CentreReport on every search, rather than filtering the
        /// current adapter.
        /// </summary>
        protected override void OnSearch(string text)
        {
            SetupFarmers(text);
        }
    }
}

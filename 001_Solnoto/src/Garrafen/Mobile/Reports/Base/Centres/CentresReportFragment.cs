/*
 * Builds a per-centre list of acquisition weights from the field acquisition repository, shows it
 * in a list with a total, and opens a farmer or close-of-day report for the tapped centre.
 * CreateChildViews binds the views and loads data through SetUpViews, which groups entries by
 * centre and binds a fresh adapter and click handler. Searching reloads and regroups; picking a
 * date from the options menu narrows the shown centres and weights to that day. The fields
 * _acquisitions, _adapter and date are shared by every handler, so each tap reads whatever the
 * last setup or filter left there. A tapped centre's report is stored with App.Put before the next
 * screen is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Garrafen.Core;
using Garrafen.Core.MasterData.Entities;
using Solnoto.Mobile.Core;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Mobile.Common;
using Mobile.Common.Core;
using Mobile.Common.Core.Views;
using Garrafen.Mobile.Centres;
using Garrafen.Mobile.Reports.Base.Centres.Farmers;
using Solnoto.Mobile.Core.Reports;
using Garrafen.Mobile.Reports.AcquisitionReport;
using Mobile.Common.Core.Data;

namespace Garrafen.Mobile.Reports.Base.Centres
{
	public class CentresReportFragment : NestedFragment<MobileUser>, AdapterView.IOnItemClickListener
	{
		/// <summary>
		/// Entries behind the current list: all repository entries after SetUpViews, or only the
		/// tapped centre's route after a tap set up by SetUpForDispatch.
		/// </summary>
		protected List<MobileAcquisitionTransactionEntry> _acquisitions;
		private CentresReportListAdapter _adapter;
		private ListView _centersListView;
		protected IMobileFieldAcquisitionDocumentRepository _documentRepository;
		protected LinearLayout _ProgressLoader;
		protected DateTime date;
		protected TextView _totalweightTextView;
        private List<MobileCentre> centrelist;
        protected Button closeButton;
        /// <summary>
        /// Kept in a field so a later setup can detach the previous handler before attaching its
        /// own.
        /// </summary>
        private EventHandler<AdapterView.ItemClickEventArgs> _itemClick;

		public void OnItemClick(AdapterView parent, View view, int position, long id)
		{
		}
		public override void CreateChildViews(global::Android.Views.View parent, global::Android.OS.Bundle bundle)
		{
			_centersListView = parent.FindViewById<ListView>(Resource.Id.sales__commandsFragment_listView);
			_documentRepository = Resolve<IMobileFieldAcquisitionDocumentRepository>();
			var type = App.Get<ReportType>(default(ReportType));
			_totalweightTextView = parent.FindViewById<TextView>(Resource.Id.circle_weight);
			_ProgressLoader = parent.FindViewById<LinearLayout>(Resource.Id.progress_loader);
			SetupSearch(Resource.Drawable.farmer_icon);
			// DateTime's default value is kept until a date is picked, and it goes into every
			// CentreReport built before that.
			date = new DateTime();
			SetUpViews(type);
            closeButton = parent.FindViewById<Button>(Resource.Id.next);
            closeButton.Visibility = ViewStates.Gone; 
		}

		private void SetUpViews(ReportType type, string search = "")
		{
			SetTitle(Resource.String.centresreport);
			_acquisitions = _documentRepository.GetAll().ToList();
			// Distinct ids keep the order of first appearance, e.g. entries for centres 3, 5, 3
			// with weights 10, 20 and 5 give centre 3 with 15 and centre 5 with 20.
			var centers = _acquisitions.Select(g => g.CentreId).Distinct().ToList();
            centrelist = new List<MobileCentre>();
			centers.ForEach(i => {
				// FarmerCount holds the summed NetWeight of the centre's entries, and the name
				// comes from its first entry.
				var centre = new MobileCentre
				{
					Id = i,
					FarmerCount = _acquisitions.Where(x => x.CentreId == i).Sum(entry => entry.NetWeight),
					Name = _acquisitions.Where(x => x.CentreId == i).Select(entry => entry.Centre.Name)
					.FirstOrDefault()
				};
                centrelist.Add(centre);			
			});

			// A blank or whitespace-only search keeps every centre, though the pattern below uses
			// the untrimmed text.
			if (!string.IsNullOrEmpty(search.Trim()))
			{
				// Regex.Escape turns the search into a literal, case-insensitive substring match,
				// so "a.b" matches only the literal text "a.b".
				centrelist = centrelist.Where(centre => Regex.IsMatch(centre.Name, Regex.Escape(search), RegexOptions.IgnoreCase))
					.ToList();
			}

			SetUpViews(centrelist, search);
			_ProgressLoader.Visibility = ViewStates.Gone;
		}

		public void SetUpViews(List<MobileCentre> centres, string search = "")
		{
			_adapter = new CentresReportListAdapter(Activity);
			_adapter.Initialise(new CentreDatasource(centres), null);
			// The label shows the sum over the listed centres, e.g. 15 + 20 gives "Weight 35 Kg".
			_totalweightTextView.Text = string.Format("Weight {0} Kg", centres.Sum(c => c.FarmerCount));
			_centersListView.Adapter = _adapter;
			_centersListView.SetOnScrollListener(_adapter);
			// The handler of the previous setup is replaced, so one tap opens one screen.
			_centersListView.ItemClick -= _itemClick;
			_itemClick = (sender, args) =>
			{
				var item = _adapter.GetItem(args.Position);
				var list = new List<MobileAcquisitionTransactionEntry>();
				list = _acquisitions.Where(e => e.CentreId == item.Id).ToList();
			    var centerReport = new CentreReport
			    {
			        Id = item.Id,
			        AquisitionEntries = list,
			        Count = list.Count,
			        CentreId = item.Id,
			        Date = date
			    };
                App.Put(centerReport, typeof(CentreReport));
				Activity.Show(typeof(FarmersReportFragment)); //show report
			};
			_centersListView.ItemClick += _itemClick;
		}

        protected void SetUpForCloseOfdayReport(List<MobileCentre> centreslist)
        {
            // Reuses the adapter made in CreateChildViews, so this must run after it, and it
            // filters the _acquisitions already loaded there.
            _adapter.Initialise(new CentreDatasource(centreslist), null);
            _totalweightTextView.Text = string.Format("Weight {0} Kg", centreslist.Sum(c => c.FarmerCount));
            _centersListView.Adapter = _adapter;
            _centersListView.SetOnScrollListener(_adapter);
            _centersListView.ItemClick +=  OnCloseOfDayCentreItemClick;

            
        }
        protected void SetUpForDispatch(List<MobileCentre> centreslist, DateTime date=new DateTime())
        {
            _adapter = new CentresReportListAdapter(Activity);
            _adapter.Initialise(new CentreDatasource(centreslist), null);
            _centersListView.Adapter = _adapter;
            _centersListView.SetOnScrollListener(_adapter);
            _centersListView.ItemClick -= _itemClick;
            _itemClick = (sender, args) =>
            {
                var item = _adapter.GetItem(args.Position);
                var list = new List<MobileAcquisitionTransactionEntry>();
                // Replaces the shared _acquisitions with the tapped item's route, so later filters
                // and taps see only that route.
                _acquisitions = _documentRepository.GetAll().Where(entry => entry.Route.Id == item.RouteId).ToList();
                list = _acquisitions.Where(e => e.CentreId == item.Id).ToList();
                // This is the method's date parameter; when it is given, only that day's entries
                // are kept, while the report below takes the field this.date.
                if (date != default(DateTime))
                {
                    list = _acquisitions.Where(e => e.CentreId == item.Id && e.DateLastUpdated.Date == date.Date).ToList();
                }
                
                var centerReport = new CentreReport
                {
                    Id = item.Id,
                    AquisitionEntries = list,
                    Count = list.Count,
                    CentreId = item.Id,
                    Date = this.date
                };
                App.Put(centerReport, typeof(CentreReport));
                Activity.Show(typeof(FarmersReportFragment)); //show report
            };
            _centersListView.ItemClick += _itemClick;
        }

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			//open date picker ddalog
			ShowDatePickerDialog();
            // Any options item opens the picker before the base handling runs.
            return base.OnOptionsItemSelected(item);
		}

		void ShowDatePickerDialog()
		{
			//open date picker ddalog
			var now = DateTime.Now;
			// The dialog takes a zero-based month, hence now.Month - 1 to preselect today.
			DatePickerDialog dpd = new DatePickerDialog(Context, (sender, e) =>
			{
				var date = e.Date;
				try
				{
					string dateString = date.ToString("dd-MM-yyyy");

					// Future dates are refused with a toast and change nothing, while today and
					// earlier filter the list.
					if (date <= DateTime.Today)
					{
						SetTitle("Centres \n" + dateString);
						FilterByDate(date);
						this.date = date;
					}
					else
					{
						Toast.MakeText(Context, "Please Select a date before today.", ToastLength.Short).Show();
					}
				}
				catch (FormatException exception)
				{
					Console.WriteLine(exception.StackTrace);
				}
			}, now.Year, now.Month - 1, now.Day);

			dpd.Show();
		}

		//filter purchases by date
		void FilterByDate(DateTime date)
		{
			this.date = date;
			// Only calendar days are compared, so an entry's time of day does not matter.
			var datePurchases = _acquisitions.Where(entry => entry.DateLastUpdated.Date == date.Date).ToList();
			var centers = centrelist
					.Where(centre => datePurchases.Select(i => i.CentreId).Contains(centre.Id))
					.ToList();

			// These are the same objects as in centrelist, so their weights stay at this day's
			// values until SetUpViews rebuilds the list.
			centers.ForEach(c =>
			{
				c.FarmerCount = datePurchases.Where(i => i.CentreId == c.Id).Sum(entry => entry.NetWeight);

			});
			_adapter = new CentresReportListAdapter(Activity);
			_adapter.Initialise(new CentreDatasource(centers), null);
			_totalweightTextView.Text = string.Format("Weight {0} Kg", centers.Sum(c => c.FarmerCount));
			_adapter.Initialise(new CentreDatasource(centers), null);
			_centersListView.Adapter = _adapter;
		}

		protected override void OnSearch(string text)
		{
			// Search reloads from the repository and sums weights over all dates, so a picked day
			// no longer limits the list, though the date field keeps its value.
			SetUpViews(ReportType.PurchaseReport, text);
		}

        private void OnCentreItemClick(object sender, AdapterView.ItemClickEventArgs args)
        {
            var item = _adapter.GetItem(args.Position);
            var list = new List<MobileAcquisitionTransactionEntry>();
            list = _acquisitions.Where(e => e.CentreId == item.Id).ToList();
            var centerReport = new CentreReport
            {
                Id = item.Id,
                AquisitionEntries = list,
                Count = list.Count,
                CentreId = item.Id,
                Date = date
            };
            App.Put(centerReport, typeof(CentreReport));
            Activity.Show(typeof(FarmersReportFragment)); //show report
        }

       

        private void OnCloseOfDayCentreItemClick(object sender, AdapterView.ItemClickEventArgs args)
        {
            // The close-of-day report type is stored before the report, so the next screen can
            // read which report it shows.
            App.Put(ReportType.CloseOfDayPurchaseReport, typeof(ReportType));
            var item = _adapter.GetItem(args.Position);
            var list = new List<MobileAcquisitionTransactionEntry>();
            // Uses the centre's entries from _acquisitions without a date filter, while the picked
            // date travels in Date.
            list = _acquisitions.Where(e => e.CentreId == item.Id).ToList();
            var centerReport = new CentreReport
            {
                Id = item.Id,
                AquisitionEntries = list,
                Count = list.Count,
                CentreId = item.Id,
                Date = date
            };
            App.Put(centerReport, typeof(CentreReport));
            Activity.Show(typeof(CloseOfDayPurchaseReportFragment)); 
        }
    }
}

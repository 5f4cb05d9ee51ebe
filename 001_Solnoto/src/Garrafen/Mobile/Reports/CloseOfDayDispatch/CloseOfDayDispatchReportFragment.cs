/*
 * Lists the centres that dispatched on the selected route on one day, each with its total net
 * weight, and leads on to the close-of-day receipt. SetUpCenters rebuilds the list from the
 * route's dispatch summaries when the view is created, when a day is picked and when the search
 * text changes. The picked day lives in qy, so a search keeps it. The close button hands the day's
 * loading summaries and the day itself to App for the receipt fragment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Garrafen.Core;
using Garrafen.Core.Dispatch;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Reports.DispatchReports;
using Garrafen.Core.Routes;
using Garrafen.Mobile.Reports.Base.Centres;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Mobile.Common;

namespace Garrafen.Mobile.Reports.CloseOfDayDispatch
{
    public class CloseOfDayDispatchReportFragment : CentresReportFragment
    {
        private IMobileVehicleLoadingDocumentRepository _vehicleLoadingRepository;
        /// <summary>
        /// This is the picked day, and its default value stands for today. Only a picked date sets
        /// it; searches pass the default date, which leaves it unchanged.
        /// </summary>
        private DateTime qy;
        private EventHandler _closeClick;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            base.CreateChildViews(parent, bundle);
            SetTitle(Resource.String.centres);
            SetupSearch(Resource.String.search_centres);
            SetUpCenters(default(DateTime));
        }

        private void SetUpCenters(DateTime date = default(DateTime), string search = "")
        {
            _vehicleLoadingRepository = Resolve<IMobileVehicleLoadingDocumentRepository>();
            var dispatchSummaryRepository = Resolve<DispatchSummaryRepository>();
            var route = App.Get<RouteDetails>();
            closeButton.Visibility = ViewStates.Visible;
            var listAll = dispatchSummaryRepository.GetAllForRoute(route.Id);
            var loadingSummary = new List<LoadingSummary>();
            if (date != default(DateTime))
            {
                qy = date;
            }
            // The dispatch summaries of the picked day, or of today until a day is picked.
            listAll
                .Where(s =>  s.TimeStamp.Date == (qy == default(DateTime) ? DateTime.Today : qy.Date)).ToList()
                .ForEach(s => loadingSummary.AddRange(s.LoadingsSummaryList));
            var centreIds = loadingSummary
                .Select(s => s.CentreId)
                .Distinct().ToList();
            var _list = new List<MobileCentre>();
            centreIds
                .ForEach(guid =>
                {
                    // Each centre gets one entry, named after its first summary, and FarmerCount
                    // carries the summed net weight. For example, summaries of 120 and 80 for one
                    // centre give 200.
                    var centre = new MobileCentre
                    {
                        Id = guid,
                        Name = loadingSummary.FirstOrDefault(d => d.CentreId == guid).CenterName,
                        RouteId = route.Id,
                        FarmerCount = loadingSummary
                                        .Where(d => d.CentreId == guid)
                                        .Sum(d => d.NetWeight)
                    };
                    _list.Add(centre);
                });
            // Whitespace-only search text is ignored. Otherwise the text is escaped so it matches
            // literally, in any case, anywhere in the name.
            if (!string.IsNullOrEmpty(search.Trim()))
            {
                _list = _list.Where(centre => Regex.IsMatch(centre.Name, Regex.Escape(search), RegexOptions.IgnoreCase)).ToList();
            }
            SetUpForDispatch(_list,qy);
            closeButton.Visibility = ViewStates.Visible;
            // The handler of the previous call is replaced, so one click opens the receipt once.
            closeButton.Click -= _closeClick;
            _closeClick = (a, b) =>
            {
                // The receipt fragment reads this list, and the day it is of, back with App.Get.
                App.Put(loadingSummary);
                App.Put(qy == default(DateTime) ? DateTime.Today : qy);
                Activity.Show(typeof(CloseOfDayDispatchReceiptFragment));
            };
            closeButton.Click += _closeClick;
        }


        /// <summary>
        /// Every menu item opens the date picker; no item id is checked.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            ShowDatePickerDialog();
            return true;
        }

        private void ShowDatePickerDialog()
        {
            var date = DateTime.Now;
            // The dialog opens on today, and the month is passed minus one because Android's date
            // picker counts months from zero.
            var datePicker = new DatePickerDialog(Context, (sender, e) =>
            {
                var select = e.Date;
                try
                {
                    var date1 = select.ToString("dd-MM-yyyy");
                    // Today and earlier days are accepted. The list is rebuilt before qy is set
                    // here, but SetUpCenters already stores a non-default date in qy, so the
                    // rebuilt list uses the new day.
                    if (select <= DateTime.Today)
                    {
                        SetTitle("Centres \n" + date1);
                        SetUpCenters(select);
                        App.Put(select);
                        qy = select;
                    }
                    else
                    {
                        Toast.MakeText(Context, "Please Select a date before today.", ToastLength.Long).Show();
                        return;
                    }
                }
                catch (FormatException)
                {
                    //ignored
                }
            }, date.Year, date.Month - 1, date.Day);
            datePicker.Show();
        }

        protected override void OnSearch(string text)
        {
            SetUpCenters(search: text);
        }
    }
}

/*
 * Shows a dialog without a title where the user picks the start date of an AcquisitionFilter.
 * Show(filter) builds the views, wires the apply button and then displays the dialog. The date
 * picker writes straight into the filter that was passed in, and tapping apply dismisses the
 * dialog and hands that same filter to OnApply.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Garrafen.Core;

namespace Garrafen.Mobile.Reports.AcquisitionReport
{
    public class AcquisitionReportFilterDialog : Dialog
    {
        public AcquisitionReportFilterDialog(Context context) : base(new ContextThemeWrapper(context, Resource.Style.Dialog))
        {
            // The no-title feature is requested in the constructor because Android accepts window
            // features only before content is set, and content is set later in SetupViews.
            RequestWindowFeature((int)WindowFeatures.NoTitle);
        }

        /// <summary>
        /// Must be assigned before apply is tapped, because invoking a null delegate throws.
        /// </summary>
        public EventHandler OnApply;

        public void Show(AcquisitionFilter filter)
        {
            // Content is set first so that apply_btn exists when it is looked up.
            SetupViews(filter);
            FindViewById<Button>(Resource.Id.apply_btn).Click += (a, b) =>
            {
                Dismiss();
                OnApply.Invoke(filter);
            };
            Show();
        }

        void SetupViews(AcquisitionFilter filter)
        {
            SetContentView(Resource.Layout.report_filters);

            var startDate = FindViewById<TextView>(Resource.Id.start_date_tv);
            startDate.PaintFlags = startDate.PaintFlags | PaintFlags.UnderlineText;
            startDate.Text = filter.StartDate.ToString("yyyy-MM-dd");
            startDate.Click += (a, b) =>
            {
                // DatePickerDialog takes a zero-based month, hence Month - 1. The picked e.Date
                // replaces StartDate and refreshes the label.
                new DatePickerDialog(Context, (sender, e) =>
                {
                    filter.StartDate = e.Date;
                    startDate.Text = filter.StartDate.ToString("yyyy-MM-dd");
                },
                    filter.StartDate.Year,
                    filter.StartDate.Month - 1,
                    filter.StartDate.Day).Show();
            };
            
        }

        
    }
}

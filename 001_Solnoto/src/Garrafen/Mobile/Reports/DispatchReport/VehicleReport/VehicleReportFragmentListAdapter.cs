/*
 * Renders VehicleSummary rows for a list view as the registration number and net weight in
 * kilograms. Each row is inflated from report_list_item once, and its text views are cached in a
 * ViewHolder kept in the view's Tag. Recycled views reuse those cached views and only have their
 * text reset.
 */
using System.Collections.Generic;
using System.Globalization;
using Garrafen.Core.Dispatch;
using Android.Content;
using Android.Views;
using Android.Widget;
using global::Mobile.Common.Core.Views;

namespace Garrafen.Mobile.Reports.DispatchReport.VehicleReport
{
    class VehicleReportFragmentListAdapter : FixedSizeListAdapter<VehicleSummary>
    {
        private readonly Context context;

        public VehicleReportFragmentListAdapter(Context context)
            : base(context)
        {
            this.context = context;
            // Starts as an empty list, so callers never see null.
            GetSelectedContainers = new List<VehicleSummary>();
        }

        public List<VehicleSummary> GetSelectedContainers { get; set; }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            // A null convertView means no recycled row exists, so one is inflated and its views
            // are looked up once.
            if (convertView == null)
            {
                LayoutInflater infalter = LayoutInflater.From(context);
                convertView = infalter.Inflate(Resource.Layout.report_list_item, null);

                var name = convertView.FindViewById<TextView>(Resource.Id.report_item_title);
                var number = convertView.FindViewById<TextView>(Resource.Id.report_item_number);
                var weight = convertView.FindViewById<TextView>(Resource.Id.report_item_weight);

                // Vehicle rows show only a name and a weight, so the number field is hidden.
                number.Visibility = ViewStates.Gone;

                holder = new ViewHolder
                {
                    DispatchSummarynameTv = name,
                    DispatchSummaryweightTv = weight
                   };
                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }

            var item = GetItem(position);

            holder.DispatchSummarynameTv.Text = item.VehicleRegistrationNo;
            // Invariant culture keeps '.' as the decimal separator on every device: 1250.5 shows
            // as "1250.5 Kgs".
            holder.DispatchSummaryweightTv.Text = item.CurrentNetWeight.ToString(CultureInfo.InvariantCulture)+ " Kgs";

            return convertView;
        }

        /// <summary>
        /// Derives from Java.Lang.Object because View.Tag holds a Java object.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public TextView DispatchSummarynameTv { get; set; }
            public TextView DispatchSummaryweightTv { get; set; }
            public TextView DispatchSummarynumberTv { get; set; }
        }
    }
}

/*
 * Binds LoadingSummary items to report_list_item rows. A row's TextViews are looked up only when
 * it is first inflated. They are then kept in a ViewHolder stored in the row's Tag, so a recycled
 * row is refilled without searching its views again.
 */
using System.Globalization;
using Android.Content;
using Android.Views;
using Android.Widget;
using Garrafen.Core.Reports.DispatchReports;
using Mobile.Common.Core.Views;

namespace Garrafen.Mobile.Reports.DispatchReport
{
    /// <summary>
    /// One row per centre on the dispatch report: the centre name, which DispatchReportFragment
    /// puts in ContainerNo, and the centre's total weight.
    /// </summary>
    public class DispatchReportListAdapter : FixedSizeListAdapter<LoadingSummary>
    {
        private readonly Context _context;

        public DispatchReportListAdapter(Context context) : base(context)
        {
            _context = context;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            if (convertView == null)
            {
                var inflater = LayoutInflater.From(_context);
                convertView = inflater.Inflate(Resource.Layout.report_list_item, null);

                var name = convertView.FindViewById<TextView>(Resource.Id.report_item_title);
                var number = convertView.FindViewById<TextView>(Resource.Id.report_item_number);
                var weight = convertView.FindViewById<TextView>(Resource.Id.report_item_weight);

                // A centre row has no number of its own.
                number.Visibility = ViewStates.Gone;

                holder = new ViewHolder
                {
                    NameTv = name,
                    WeightTv = weight
                };
                convertView.Tag = holder;
            }
            else
            {
                // A recycled row was built by the branch above, so its Tag already holds the
                // holder.
                holder = convertView.Tag as ViewHolder;
            }

            var item = GetItem(position);

            holder.NameTv.Text = item.ContainerNo;
            // The invariant culture gives the same digits on any device locale; a weight of 1250
            // shows as "1250 Kgs".
            holder.WeightTv.Text = item.Totalweight.ToString(CultureInfo.InvariantCulture) + " Kgs";

            return convertView;
        }

        /// <summary>
        /// It derives from Java.Lang.Object because View.Tag only accepts Java objects.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public TextView NameTv { get; set; }
            public TextView WeightTv { get; set; }
        }
    }
}

/*
 * Array adapter that shows each centre's name and total weight in a report_dispatch_centres row.
 * Rows are reused through a view holder kept in the row's tag.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Globalization;

namespace Garrafen.Mobile.Reports.DispatchReport.Centres
{
    public class DispatchCentresReportAdapter : ArrayAdapter<CenterTransactionDetails>
    {
        private readonly LayoutInflater inflater;

        /// <summary>
        /// The simple built-in layout given to the base class is not used for display, because
        /// GetView always inflates its own row layout.
        /// </summary>
        public DispatchCentresReportAdapter(Context context, List<CenterTransactionDetails> objects) : base(context, Android.Resource.Layout.SimpleListItem1, objects)
        {
            inflater = LayoutInflater.FromContext(context);
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder viewHolder;
            // A new row is inflated and its text views are cached only when no recycled row is
            // passed in.
            if (convertView == null)
            {
                convertView = inflater.Inflate(Resource.Layout.report_dispatch_centres, null);
                var name = convertView.FindViewById<TextView>(Resource.Id.row_dispatch_centres_centre_name);
                var weight = convertView.FindViewById<TextView>(Resource.Id.row_dispatch_centres_weight);
                viewHolder = new ViewHolder
                {
                    CenterName = name,
                    Weight = weight

                };
                convertView.Tag = viewHolder;
            }
            else
            {
                viewHolder = convertView.Tag as ViewHolder;
            }

            var item = GetItem(position);
            viewHolder.CenterName.Text = item.CenterName;
            // Invariant formatting keeps '.' as the separator, so 1250.5 shows as "1250.5 Kg".
            viewHolder.Weight.Text = item.Weight.ToString(CultureInfo.InvariantCulture) + " Kg";


            return convertView;
        }


        private class ViewHolder : Java.Lang.Object
        {
            public TextView CenterName { get; set; }
            public TextView Weight { get; set; }
        }
    }
}

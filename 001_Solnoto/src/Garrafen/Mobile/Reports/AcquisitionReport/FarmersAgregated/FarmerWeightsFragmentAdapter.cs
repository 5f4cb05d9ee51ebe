/*
 * Renders FarmerDetails rows as a full name and a net weight. It uses the same recycled-row
 * ViewHolder pattern as the transactions adapter, so view lookups happen only when a row is first
 * inflated.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Mobile.Common.Core.Views;
using Garrafen.Core.Farmers;

namespace Garrafen.Mobile.Reports.AcquisitionReport.FarmersAgregated
{
    public class FarmerWeightsFragmentAdapter : FixedSizeListAdapter<FarmerDetails>
    {
        readonly Context context;
        public FarmerWeightsFragmentAdapter(Context context) : base(context)
        {
            this.context = context;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;

            if (convertView == null)
            {
                LayoutInflater inflater = LayoutInflater.From(context);
                convertView = inflater.Inflate(Resource.Layout.farmer_weights_adapter, null);
                TextView timeTv = convertView.FindViewById<TextView>(Resource.Id.farmer_weights_name_tv);
                // FarmerCount holds the net-weight TextView, and CentrenameTv holds the name
                // TextView.
                var initialsTv = convertView.FindViewById<TextView>(Resource.Id.farmer_weight_net_tv);
                holder = new ViewHolder
                {
                    CentrenameTv = timeTv,
                    FarmerCount = initialsTv
                };
                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }

            FarmerDetails rowItem = base.GetItem(position);
            holder.CentrenameTv.Text = rowItem.FullName;
            // Concatenation formats Net with its default ToString and appends "Kgs" without a
            // space, unlike the " Kg" suffix in the transactions list.
            holder.FarmerCount.Text = rowItem.Net+"Kgs";
            return convertView;
        }

        /// <summary>
        /// Derives from Java.Lang.Object so the holder can be stored in View.Tag.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView CentrenameTv { get; set; }

            public TextView FarmerCount { get; set; }
        }

    }
}

/*
 * Fills the rows of a list with the tare, gross and net weights of field acquisition line items.
 * Items come from the base adapter's GetItem. Each row layout is inflated once and its text views
 * are cached in a holder stored on the row's Tag, so recycled rows skip the lookups.
 */
using System;
using Garrafen.Core;
using Garrafen.Core.TransactionalOptimisation.FieldAcquisition;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Mobile.Common.Core;
using Android.Content.Res;
using Mobile.Common.Core.Views;
using System.Globalization;

namespace Garrafen.Mobile
{
    public class AcquisitionReportListAdapter : FixedSizeListAdapter<FieldAcquisitionDataLineItem>
    {
        private readonly Context context;
        public MobileAcquisitionTransactionEntry SelectedItem { get; }
        private EventHandler deleteAction = null;
        public AcquisitionReportListAdapter(Context context):base(context)
        {

            this.context = context;
        }
        /// <summary>
        /// Rows passed back by the list for reuse keep their holder, so only new rows are inflated
        /// and searched with FindViewById.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            if (convertView == null)
            {
                var inflater = LayoutInflater.From(context);
                convertView = inflater.Inflate(Resource.Layout.ReportListItem, null);

                TextView CommdityDetailsTv = convertView.FindViewById<TextView>(Resource.Id.CommodityTv);
                TextView TareWeightTv = convertView.FindViewById<TextView>(Resource.Id.TareweightTv);
                TextView GrossweightTv = convertView.FindViewById<TextView>(Resource.Id.grossWTV);
                TextView NetWeightTv = convertView.FindViewById<TextView>(Resource.Id.NetweightTv);

                holder = new ViewHolder
                {
                    CommdityDetailsTv = CommdityDetailsTv,
                    TareWeightTv = TareWeightTv,
                    GrossweightTv = GrossweightTv,
                    NetWeightTv = NetWeightTv
                };

                // Storing the holder on the Tag is what lets the else branch below find the cached
                // text views again.
                convertView.Tag = holder;
            }
            else
            {
                // A recycled view whose Tag is not a ViewHolder gives null here, and the text
                // assignments below then throw.
                holder = convertView.Tag as ViewHolder;
            }

            var item = GetItem(position);
           
            holder.TareWeightTv.Text = item.Tareweight.ToString();
            // With the invariant culture, a weight of 12.5 shows as "12.5 Kg" whatever the
            // device's decimal separator.
            holder.GrossweightTv.Text = item.GrossWeight.ToString(CultureInfo.InvariantCulture) + " Kg";
            holder.NetWeightTv.Text = item.NetWeight.ToString(CultureInfo.InvariantCulture) + " Kg";


            return convertView;

        }
       

        /// <summary>
        /// Derives from Java.Lang.Object because View.Tag in Xamarin.Android only holds Java
        /// objects.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public TextView CommdityDetailsTv { get; set; }
            public TextView GrossweightTv { get; set; }
            public TextView TareWeightTv { get; set; }
            public TextView NetWeightTv { get; set; }

            

        }
    }
}

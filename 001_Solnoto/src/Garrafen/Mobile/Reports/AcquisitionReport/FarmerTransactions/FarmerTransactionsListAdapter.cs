/*
 * Turns FarmerTransactionItem rows into list items showing the transaction reference and net
 * weight. Views are inflated once per recycled row, and their TextViews are cached in a ViewHolder
 * kept on the row's Tag. Later calls for a recycled row only rebind the text.
 */
using System;
using System.Globalization;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Mobile.Common.Core.Views;
using Garrafen.Core.Reports.AquisitionReports;

namespace Garrafen.Mobile.Reports.AcquisitionReport.FarmerTransactions
{
    public class FarmerTransactionsListAdapter : FixedSizeListAdapter<FarmerTransactionItem>
    {
        readonly Context context;
        EventHandler deleteAction;

        public FarmerTransactionsListAdapter(Context context) : base(context)
        {
            this.context = context;
        }
        
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;

            // A null convertView means there is no row to recycle; otherwise the holder in its Tag
            // is reused without further view lookups.
            if (convertView == null)
            {
                LayoutInflater inflater = LayoutInflater.From(context);
                // Inflated with a null root, so the parent does not apply the layout's root layout
                // parameters.
                convertView = inflater.Inflate(Resource.Layout.individual_transaction_item_list, null);
                TextView timeTv = convertView.FindViewById<TextView>(Resource.Id.acquisition_index_tv);
                var  dateTv = convertView.FindViewById<TextView>(Resource.Id.acquisition_number_tv);
                var weightTv = convertView.FindViewById<TextView>(Resource.Id.acquisition_weight_tv);

                holder = new ViewHolder
                {
                    AcquisitionnameTv = timeTv,
                    AcquisitionnumberTv = dateTv,
                   AcquisitionweightTv = weightTv,
                };
                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }

            FarmerTransactionItem rowItem = base.GetItem(position);
            holder.AcquisitionnameTv.Text = rowItem.TransactionReference;
            // The invariant culture keeps a dot separator whatever the device locale, so 12.5
            // shows as "12.5 Kg".
            holder.AcquisitionweightTv.Text = rowItem.NetWeight.ToString(CultureInfo.InvariantCulture) + " Kg";
            return convertView;
        }
      

        /// <summary>
        /// Derives from Java.Lang.Object because View.Tag holds Java objects.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView AcquisitionnameTv { get; set; }

            public TextView AcquisitionweightTv { get; set; }

            public TextView AcquisitionnumberTv { get; set; }
        }
    }
}

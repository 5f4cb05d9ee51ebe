/*
 * Adapter that shows close-of-day purchase items in a fixed-size list. Each item is shown either
 * as a farmer purchase row or as a centre dispatch row. Rows are inflated once and then reused,
 * with their two text views cached in a view holder stored on the row's tag.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Mobile.Common.Core.Views;
using System.Collections.Generic;
using Garrafen.Core.Reports;
using System.Globalization;

namespace Garrafen.Mobile.Reports.CloseOfDayPurchases
{
     class CloseOfDayListAdapter: FixedSizeListAdapter<CloseOfDayPurchaseDispatchItem>
    {  private readonly Context context ;
        public CloseOfDayListAdapter(Context context)
            : base(context)
        {
            this.context = context;
            CentersList = new  List<string>();
        }
        public List<string> CentersList { get; set; } 
            
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder viewHolder;
            // A null convertView means no recycled row is available, so a new row is inflated and
            // its view lookups are cached; a recycled row reads back the holder it was given here.
            if( convertView ==null)
            {
                var inflator = LayoutInflater.From(context);
                convertView = inflator.Inflate(Resource.Layout.dis_close_loadings,null);

                var name = convertView.FindViewById<TextView>(Resource.Id.lblFarmerNameLoadSum);
                var weight = convertView.FindViewById<TextView>(Resource.Id.row_dispatch_centres_weight);

                viewHolder = new ViewHolder
                {
                    NameTV = name,
                    WeightTv = weight

                };

                convertView.Tag = viewHolder;

            }
            else
            {
                viewHolder =  convertView.Tag as ViewHolder;
            }
            var item = GetItem(position);
            // An item with no farmer name is shown as a dispatch row. Each label line in NameTV
            // lines up with one value line in WeightTv: centre name, then FarmerMobile shown as
            // the vehicle registration, then the weight.
            if (string.IsNullOrEmpty(item.FarmerName))
            {
                viewHolder.NameTV.Text = "Centre:\n Vehicle Registration: \n Dispatched Weight: ";
                // Invariant culture always uses '.' as the decimal separator, so a weight of 12.5
                // shows as "12.5 Kgs" on every device locale.
                viewHolder.WeightTv.Text = item.CenterName + "\n " + item.FarmerMobile +  "\n " + item.weight.ToString(CultureInfo.InvariantCulture) + " Kgs";
            }
            else
            {
                viewHolder.NameTV.Text = item.FarmerName + "\n " + item.FarmerMobile;
                viewHolder.WeightTv.Text = item.weight.ToString(CultureInfo.InvariantCulture)+ " Kgs";
            }
            return convertView;
        }

        class ViewHolder : Java.Lang.Object
        {
            public TextView NameTV { get; set; }

            public TextView WeightTv { get; set; }
        }

    }
}

/*
 * Binds each farmer's full name and code into a FarmerListRow layout, reusing recycled rows
 * through a holder kept in each row's Tag.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Garrafen.Core.Farmers;
using Mobile.Common.Core.Views;
using System;

namespace Garrafen.Mobile.Centres
{
    public class FarmerListAdapter : FixedSizeListAdapter<FarmerDetails> 
    {
        private readonly Context context;

        public FarmerListAdapter(Context context)
            : base(context)
        {
            this.context = context;
        }

        /// <summary>
        /// A fresh row is inflated and its text views are looked up once. A recycled convertView
        /// returns its holder from Tag, and only the text is set again.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            if (convertView == null)
            {
                var inflater = LayoutInflater.From(context);
                convertView = inflater.Inflate(Resource.Layout.FarmerListRow, null);
                TextView farmerfirstnameTv = convertView.FindViewById<TextView>(Resource.Id.farmerfirstnameTv);
                TextView farmerAddressTv = convertView.FindViewById<TextView>(Resource.Id.farmerAddressTv);
                holder = new ViewHolder
                {
                    FarmerfirstnameTv = farmerfirstnameTv,
                    FarmerAddressTv = farmerAddressTv,
                };

                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }

            var item = GetItem(position);
            holder.FarmerfirstnameTv.Text = item.FullName;
            // The second text view shows the farmer's Code.
            holder.FarmerAddressTv.Text = item.Code;
            
            return convertView;
        }
        /// <summary>
        /// Derives from Java.Lang.Object so it can be kept in View.Tag.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public TextView FarmerfirstnameTv { get; set; }
            public TextView FarmerAddressTv { get; set; }
        }
    }
}

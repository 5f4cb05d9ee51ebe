/*
 * Binds each centre's name and net weight into the same CentreListRow layout for purchase lists,
 * reusing recycled rows through a holder kept in each row's Tag.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Garrafen.Core.Centre;
using Mobile.Common.Core.Views;

namespace Garrafen.Mobile.Centres
{
    public class CentrePurchasesListAdapter : FixedSizeListAdapter<CentreDetails>
    {
        private readonly Context context;

        public CentrePurchasesListAdapter(Context context)
            : base(context)
        {
            this.context = context;
        }

        /// <summary>
        /// Only a row that has not been seen before is inflated and searched for its text views. A
        /// recycled row gives back its holder from Tag, which saves a lookup on every scroll.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            if (convertView == null)
            {
                var inflater = LayoutInflater.From(context);
                convertView = inflater.Inflate(Resource.Layout.CentreListRow, null);
                TextView centrenameTv = convertView.FindViewById<TextView>(Resource.Id.centrenameTV);
                TextView farmerCount = convertView.FindViewById<TextView>(Resource.Id.farmerCount);

                holder = new ViewHolder
                {
                    CentrenameTv = centrenameTv,
                    FarmerCount = farmerCount,
                };

                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }

            var item = GetItem(position);
            holder.CentrenameTv.Text = item.Name;
            // The unit is appended with no space, so a NetWeight of 12.5 shows as 12.5Kgs in the
            // text view named for a farmer count.
            holder.FarmerCount.Text = item.NetWeight+"Kgs";
            return convertView;
        }
        /// <summary>
        /// Must derive from Java.Lang.Object so it can be stored in View.Tag.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public TextView CentrenameTv { get; set; }
            public TextView FarmerCount { get; set; }
        }
    }
}

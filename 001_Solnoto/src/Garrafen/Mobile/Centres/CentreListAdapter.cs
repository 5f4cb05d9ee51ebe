/*
 * Binds each centre's name and count into a CentreListRow layout for list views, reusing recycled
 * rows through a holder kept in each row's Tag.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Garrafen.Core.Centre;
using Mobile.Common.Core.Views;

namespace Garrafen.Mobile.Centres
{
    public class CentreListAdapter : FixedSizeListAdapter<CentreDetails>
    {
        private readonly Context context;

        public CentreListAdapter(Context context)
            : base(context)
        {
            this.context = context;
        }

        /// <summary>
        /// A new row is inflated and its two text views are looked up once. A recycled convertView
        /// already carries its holder in Tag, so only the text has to be set again.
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
            // Count is shown as a plain number in the second text view.
            holder.FarmerCount.Text = item.Count.ToString();
            return convertView;
        }
        /// <summary>
        /// Derives from Java.Lang.Object because View.Tag holds only Java objects.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public TextView CentrenameTv { get; set; }
            public TextView FarmerCount { get; set; }
        }
    }
}

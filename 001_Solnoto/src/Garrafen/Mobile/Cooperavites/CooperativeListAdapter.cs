/*
 * Draws each cooperative as a row with its name and its first physical address line. The
 * FixedSizeListAdapter base supplies the items from the data source passed to Initialise. Inflated
 * rows are reused through a view holder kept in the row's Tag, so each row's text views are looked
 * up only when that row is created.
 */
using Garrafen.Core.MasterData.Entities;
using Android.Content;
using Android.Views;
using Java.Lang;
using Mobile.Common.Core.Views;
using Android.Widget;

namespace Garrafen.Mobile.Cooperavites
{
    class CooperativeListAdapter : FixedSizeListAdapter<MobileCooperative>
    {
        private readonly Context context;

        public CooperativeListAdapter(Context context) : base(context)
        {
            this.context = context;
        }
        
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            // A null convertView means there is no recycled row, so a new row is inflated and its
            // two text views are found once and cached in a holder.
            if (convertView == null)
            {
                LayoutInflater inflater = LayoutInflater.From(context);
                convertView = inflater.Inflate(Resource.Layout.row_cooperative, null);

                var cooperativenameTv = convertView.FindViewById<TextView>(Resource.Id.cooperativenameTextView);
                var cooperativecontactTv = convertView.FindViewById<TextView>(Resource.Id.cooperativecontactTextView);

                holder = new ViewHolder
                {
                    CooperativenameTv = cooperativenameTv,
                    FarmerTv = cooperativecontactTv
                };
                convertView.Tag = holder;
            }
            else {
                // A recycled row already carries the holder stored when it was first inflated, so
                // FindViewById is not repeated.
                holder = convertView.Tag as ViewHolder;
            }

            var cooperative = GetItem(position);
            holder.CooperativenameTv.Text = cooperative.Name;
            // The FarmerTv slot holds the contact text view, and it shows PhysicalLineItem1 rather
            // than a contact field.
            holder.FarmerTv.Text = cooperative.PhysicalLineItem1;

            return convertView;

        }


        /// <summary>
        /// The holder derives from Java Object because a view's Tag only accepts a Java object.
        /// </summary>
        private class ViewHolder : Object
        {
            public TextView CooperativenameTv { get; set; }

            public TextView FarmerTv { get; set; }
        }
    }
}

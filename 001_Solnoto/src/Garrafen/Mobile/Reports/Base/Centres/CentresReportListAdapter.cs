/*
 * Binds centre records into list rows that show each centre's name and a weight figure. A row is
 * inflated once, the first time GetView gets no view to reuse. Its three text views are then
 * cached in a holder on the view's Tag, and later calls read them back. Clicking is switched on or
 * off for every row at once through one shared flag.
 */
using Garrafen.Core.MasterData.Entities;
using Android.Content;
using Android.Views;
using Android.Widget;
using Mobile.Common.Core.Views;

namespace Garrafen.Mobile.Reports.Base.Centres
{
    internal class CentresReportListAdapter : FixedSizeListAdapter<MobileCentre>
    {
        private readonly Context context;
        private bool EnableClick = true;

        public CentresReportListAdapter(Context context) : base(context)
        {
            this.context = context;
        }

        /// <summary>
        /// The argument defaults to true, so calling this with no argument turns clicks back on.
        /// The change applies to every position the next time the list asks IsEnabled.
        /// </summary>
        public void IsClicEnabled(bool enable = true)
        {
            EnableClick = enable;
        }

        public override bool IsEnabled(int position)
        {
            return EnableClick;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            if (convertView == null)
            {
                var inflater = LayoutInflater.From(context);
                convertView = inflater.Inflate(Resource.Layout.farmersroutelistrow, null);
                var txtCentre = convertView.FindViewById<TextView>(Resource.Id.txtstandCentre);
                var count = convertView.FindViewById<TextView>(Resource.Id.total_farmers);
                var weight = convertView.FindViewById<TextView>(Resource.Id.total_weight);
                holder = new ViewHolder
                {
                    CentrenameTv = txtCentre,
                    count = count,
                    Weights = weight
                };
                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }

            var item = GetItem(position);

            holder.CentrenameTv.Text = item.Name;
            holder.count.Text = "";
            // When the close-of-day dispatch report builds the list, FarmerCount holds the
            // centre's summed net weight, hence the kilogram suffix.
            holder.Weights.Text = item.FarmerCount + "(KG)";

            return convertView;
        }

        private class ViewHolder : Java.Lang.Object
        {
            public TextView CentrenameTv { get; set; }

            public TextView count { get; set; }

            public TextView Weights { get; set; }
        }
    }
}

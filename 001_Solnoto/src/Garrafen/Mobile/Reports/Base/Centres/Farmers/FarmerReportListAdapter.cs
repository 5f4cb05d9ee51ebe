/*
 * Fills rows of the farmers report from MobileFarmer items. Each row is inflated once and its text
 * views are kept in a ViewHolder stored in the view's Tag, so recycled rows skip the FindViewById
 * calls. The items come from FarmersReportFragment, which stores a farmer's summed net weight in
 * PersonalDetailsMobileNo; the third text view shows that number.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using Mobile.Common.Core.Views;
using Garrafen.Core.MasterData.Entities;

namespace Garrafen.Mobile.Reports.Base.Centres.Farmers
{
    internal class FarmerReportListAdapter : FixedSizeListAdapter<MobileFarmer>
    {
        private readonly Context context;

        public FarmerReportListAdapter(Context context) : base(context)
        {
            this.context = context;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;

            // A null convertView means Android has no row to recycle, so a new one is inflated and
            // its holder attached.
            if (convertView == null)
            {
                LayoutInflater inflater = LayoutInflater.From(context);
                convertView = inflater.Inflate(2130968651, null);

                TextView farmerfirstnameTv = convertView.FindViewById<TextView>(2131493079);
                TextView farmerCountTv = convertView.FindViewById<TextView>(2131493039);
                TextView wegitsTv = convertView.FindViewById<TextView>(2131493038);

                holder = new ViewHolder
                {
                    FarmerfirstnameTv = farmerfirstnameTv,
                    FarmerCountTv = farmerCountTv,
                    FarmerWegitsTv = wegitsTv
                };

                convertView.Tag = holder;
            }
            else
            {
                // Recycled rows already carry the holder set in the branch above.
                holder = convertView.Tag as ViewHolder;
            }

            MobileFarmer farmer = GetItem(position);
            // A null FullName is shown as empty text.
            holder.FarmerfirstnameTv.Text = farmer.FullName ?? "";
            holder.FarmerCountTv.Text = farmer.Code;
            // The value after the label is the summed net weight string, not a phone number.
            holder.FarmerWegitsTv.Text = "Weight (KGS) " + "\n" + farmer.PersonalDetailsMobileNo;
            return convertView;
        }

        /// <summary>
        /// Derives from Java.Lang.Object so it can be stored in View.Tag, which holds Java objects.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public TextView FarmerfirstnameTv { get; set; }

            public TextView FarmerCountTv { get; set; }

            public TextView FarmerWegitsTv { get; set; }
        }
    }
}

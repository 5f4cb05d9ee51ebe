/*
 * Binds route records into rows that show the route's name in upper case, a route line, a count
 * and a label beside the count. A row is inflated once, and its text views are cached in a holder
 * on the view's Tag for reuse.
 */
using Garrafen.Core;
using Garrafen.Core.Routes;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Mobile.Common.Core.Views;

namespace Garrafen.Mobile.Reports.CloseOfDayDispatch.Routes
{
    public class CloseRouteDispatchListAdapter : FixedSizeListAdapter<RouteDetails>
    {
        private readonly Context _context;
        private string _farmerLabel = "Farmer";

        /// <summary>
        /// A blank or whitespace-only label keeps the default "Farmer", while the routes screen
        /// passes "Weight". A null label throws at Trim.
        /// </summary>
        public CloseRouteDispatchListAdapter(Context context, string farmerLabel = "") : base(context)
        {
            _context = context;
            if (!string.IsNullOrEmpty(farmerLabel.Trim()))
            {
                _farmerLabel = farmerLabel;
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            if (convertView == null)
            {
                var inflater = LayoutInflater.From(_context);
                convertView = inflater.Inflate(Resource.Layout.routespendingdispatchlistrow, null);
                var add = convertView.FindViewById<TextView>(Resource.Id.route_dispatch_txt_name);
                var res = convertView.FindViewById<TextView>(Resource.Id.route_dispatch_txt_route);
                var res1 = convertView.FindViewById<TextView>(Resource.Id.route_dispatch_routne_count);
                var farmerLabel = convertView.FindViewById<TextView>(Resource.Id.route_dispatch_farmer_label);
                holder = new ViewHolder
                {
                    OutletName = add,
                    OutletCode = res,
                    FarmerCount = res1,
                    FarmerLabel = farmerLabel
                };
                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }

            // The divider is looked up on every bind and is hidden only on the last row. With 5
            // routes, position 4 gives 4 + 1 == 5 and hides it, and a recycled row bound at
            // another position shows it again.
            var divider = convertView.FindViewById<View>(Resource.Id.route_dispatch_centre_divider);
            divider.Visibility = (position + 1) == Count ? ViewStates.Invisible : ViewStates.Visible;

            var item = GetItem(position);

            holder.OutletName.Text = item.Name.ToUpper();
            holder.OutletCode.Text = "Route Id: " + item.Name;
            holder.FarmerCount.Text = item.Count.ToString() ?? "";
            // The label is written on each bind, so a recycled row always carries this adapter's
            // label.
            holder.FarmerLabel.Text = _farmerLabel;


            return convertView;
        }

        private class ViewHolder : Java.Lang.Object
        {
            public TextView OutletName { get; set; }

            public TextView FarmerCount { get; set; }

            public TextView OutletCode { get; set; }

            public TextView FarmerLabel { get; set; }
        }
    }
}

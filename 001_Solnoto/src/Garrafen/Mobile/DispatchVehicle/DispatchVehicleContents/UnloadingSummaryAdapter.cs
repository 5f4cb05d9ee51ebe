/*
 * Shows each unloading summary as a row with commodity name, grade and unloaded weight, backed by
 * the list given to the constructor.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Garrafen.Core.LoadVehicle;
using System.Collections.Generic;
namespace Garrafen.Mobile.DispatchVehicle.DispatchVehicleContents
{
    public class UnloadingSummaryAdapter : ArrayAdapter<UnloadingSummary>
    {

        private readonly LayoutInflater inflater;

        /// <summary>
        /// The base class receives SimpleListItem1, but the overridden GetView inflates its own row
        /// layout instead of using it.
        /// </summary>
        public UnloadingSummaryAdapter(Context context, List<UnloadingSummary> objects)
            : base(context, Android.Resource.Layout.SimpleListItem1, objects)
        {
            inflater = LayoutInflater.FromContext(context);


        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            // A new row is inflated on every call and convertView is not reused.
            var item = inflater.Inflate(Resource.Layout.row_commoditysummary, null);
            var unloadingSummary = GetItem(position);

            var commodityName = item.FindViewById<TextView>(Resource.Id.dispatchsummaryNametextView);

            commodityName.Text = unloadingSummary.CommodityName;

            var commodityGrade = item.FindViewById<TextView>(Resource.Id.dispatchsummaryGradetextView);

            commodityGrade.Text = unloadingSummary.CommodityGrade;

            var weight = item.FindViewById<TextView>(Resource.Id.dispatchsummarytextView1);

            // The weight uses the current culture's number format, unlike the loading rows, which
            // use the invariant culture and add "Kgs".
            weight.Text = unloadingSummary.UnloadedWeight.ToString();
            return item;
        }

    }

}

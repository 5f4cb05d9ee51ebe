/*
 * Lists one vehicle's dispatch transactions and opens the detail for a tapped one.
 * VehicleTransactionsFragment reads the transporter's summaries, the route and an optional date
 * from the App store. It builds a query with VehicleTransactionDetails.GetTransactions and gives
 * it to a SqliteDataSource behind VehicleTransactionsAdapter. Each row shows a transaction number
 * and its summed net weight. A tap finds the stored summary with the same transaction number, puts
 * it into the App store and opens DispatchReportFragment.
 */
using System;
using System.Linq;
using Android.Database;
using Android.Views;
using Android.Widget;
using Mobile.Common;
using Garrafen.Mobile;
using System.Collections.Generic;
using Garrafen.Core.Reports.DispatchReports;
using Garrafen.Core.MasterData.Entities;
using Android.Content;
using System.Globalization;
using Garrafen.Core.Storage;
using Android.OS;
using Mobile.Common.Core.Views;
using Garrafen.Mobile.Reports.AcquisitionReport;

namespace Garrafen.Mobile.Reports.DispatchReport.VehicleReport.VehicleTransactions
{
    public class VehicleTransactionDetails
    {
        public Guid id { get; set; }
        public string TransactionNumber { get; set; }
        public decimal Weight { get; set; }

        /// <summary>
        /// Groups AgregateDispatchSummary rows by TransactionNumber and sums NetWeight for one
        /// transporter and route. Both Guids go in as quoted text in the default hyphenated form.
        /// The id column is TransporterId, so every row carries the same id.
        /// </summary>
        public static string GetTransactions(Guid TransporterId, Guid routeId, DateTime date = new DateTime())
        {
            // As in the centre queries, a non-default date gives a midnight-to-next-midnight
            // window in Ticks, and the default date drops the time condition.
            if (date != default(DateTime))
            {
                return string.Format(@"SELECT TransporterId as id ,TransactionNumber, sum(NetWeight) as Weight 
                    FROM 
                         AgregateDispatchSummary
                  
                  WHERE
                        TimeStamp >= {0} AND TimeStamp <= {1} and TransporterId='{2}'
                  And 
                         routeId = '{3}'
                           
                  GROUP BY
                         AgregateDispatchSummary.TransactionNumber 
                  ORDER BY 
                         TransactionNumber", date.Date.Ticks, date.Date.AddDays(1).Ticks, TransporterId,routeId);
            }

            return string.Format(@"SELECT TransporterId as id ,TransactionNumber, sum(NetWeight) as Weight 
                    FROM 
                         AgregateDispatchSummary
                  
                  WHERE
                        TransporterId='{0}'
                   And 
                         routeId = '{1}'
                  GROUP BY
                         AgregateDispatchSummary.TransactionNumber 
                  ORDER BY 
                         TransactionNumber", TransporterId, routeId);
        }
    }

    /// <summary>
    /// Binds VehicleTransactionDetails rows to transactions_list_item, caching the text views in a
    /// ViewHolder stored in the Tag.
    /// </summary>
    public class VehicleTransactionsAdapter : FixedSizeListAdapter<VehicleTransactionDetails>
    {
        private Context _context;

        public VehicleTransactionsAdapter(Context context) : base(context)
        {
            _context = context;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            // Inflates and caches the views only for a new row; recycled rows reuse the holder
            // from their Tag.
            if (convertView == null)
            {
                LayoutInflater infalter = LayoutInflater.From(_context);
                convertView = infalter.Inflate(Resource.Layout.transactions_list_item, null);

                var name = convertView.FindViewById<TextView>(Resource.Id.report_item_title);
                var number = convertView.FindViewById<TextView>(Resource.Id.report_item_number);
                var weight = convertView.FindViewById<TextView>(Resource.Id.report_item_weight);

                holder = new ViewHolder
                {
                    AcquisitionnameTv = name,
                    AcquisitionnumberTv = number,
                    AcquisitionweightTv = weight
                };

                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }


            VehicleTransactionDetails item = GetItem(position);

            holder.AcquisitionnameTv.Text = item.TransactionNumber;
            // Invariant culture keeps the decimal point fixed across locales: 300.25 shows as
            // "300.25 Kg".
            holder.AcquisitionweightTv.Text = item.Weight.ToString(CultureInfo.InvariantCulture) + " Kg";

            return convertView;
        }

        /// <summary>
        /// Java.Lang.Object base lets the holder be stored in View.Tag.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public TextView AcquisitionnameTv { get; set; }
            public TextView AcquisitionweightTv { get; set; }
            public TextView AcquisitionnumberTv { get; set; }
        }
    }

    public class VehicleTransactionsFragment : BaseFragment<MobileUser>
    {
        private ListView transactionsListView;
        private VehicleTransactionsAdapter adapter;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            transactionsListView = parent.FindViewById<ListView>(Resource.Id.generic_listview);
            adapter = new VehicleTransactionsAdapter(Activity);
            // This collection was stored by VehicleReportFragment, where all its summaries share
            // one transporter.
            var summaries = App.Get(default(IEnumerable<AgregateDispatchSummary>));
            // The first summary supplies the transporter, and Guid.Empty is used when no
            // collection was stored.
            var TransporterId = summaries?.FirstOrDefault().TransporterId ?? Guid.Empty;

            // A RouteDetails must already be in the App store, because its Id is read directly.
            var routeId = App.Get<Garrafen.Core.Routes.RouteDetails>(null).Id;

            var date = App.Get(default(DateTime));
            // The all-dates query is built first and replaced below when a day has been chosen.
            var transactions = VehicleTransactionDetails.GetTransactions(TransporterId,routeId);

            if (date != default(DateTime))
            {
                transactions = VehicleTransactionDetails.GetTransactions(TransporterId,routeId ,date);
            }

            adapter.Initialise(new SqliteDataSource<VehicleTransactionDetails>(
                Resolve<Database>(), transactions
            ));

            transactionsListView.Adapter = adapter;
            // The adapter also serves as the list's scroll listener.
            transactionsListView.SetOnScrollListener(adapter);

            SetTitle("Transactions");

            transactionsListView.ItemClick += (sender, args) =>
            {
                var vSummary = adapter.GetItem(args.Position);

                // Maps the tapped row back to a stored summary by transaction number, taking the
                // first match when several share it.
                var summary = summaries.FirstOrDefault(s => s.TransactionNumber.Equals(vSummary.TransactionNumber));

                // Stored under the AgregateDispatchSummary type for DispatchReportFragment to
                // read.
                App.Put(summary, typeof(AgregateDispatchSummary));

                Activity.Show(typeof(DispatchReportFragment));
            };
        }

        public VehicleTransactionsFragment() : base(true)
        {
        }
    }
}

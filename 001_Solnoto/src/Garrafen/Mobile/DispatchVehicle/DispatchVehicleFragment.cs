/*
 * Shows the vehicles awaiting dispatch in a list and opens the dispatch contents screen for the
 * tapped vehicle. When the fragment builds its views, it creates the list adapter, feeds it a
 * SQLite-backed source of vehicle summaries, attaches it to the list view and then wires the tap
 * handler. A tap reads that row's summary from the adapter, stores it in the app's shared store
 * under the VehicleSummary type, and then shows the contents fragment. The adapter draws each row
 * as a registration number and a current net weight, reusing recycled rows through a view holder.
 * An in-memory pager over vehicle summaries is declared alongside.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Mobile.Common;
using Garrafen.Core.Storage;
using System.Linq;
using Garrafen.Core.Dispatch;
using Garrafen.Mobile.DispatchVehicle;
using Mobile.Common.Core.Data;
using Mobile.Common.Core.Views;
using Java.Lang;
using Garrafen.Mobile.Core.Envelopes;
using Garrafen.Core.LoadVehicle;
using Garrafen.Core;
using System.Threading.Tasks;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Mobile.DispatchVehicle.DispatchVehicleContents;


namespace Garrafen.Mobile.DispatchVehicle
{

    /// <summary>
    /// Pages a caller-supplied list of vehicle summaries in memory; the fragment below initialises
    /// its adapter with a SQLite source instead.
    /// </summary>
    class DispatVehiclechDataSource : IDataSource<VehicleSummary>
    {
        private readonly List<VehicleSummary> _vehicleLoadings;

        public DispatVehiclechDataSource(List<VehicleSummary> vehicleLoadings)
        {
            _vehicleLoadings = vehicleLoadings;
        }

        /// <summary>
        /// Uses the same page arithmetic as the loading pager: offset 1 with pageSize 20 returns
        /// items 20 to 39.
        /// </summary>
        public List<VehicleSummary> Fetch(int offset, int pageSize)
        {
            return _vehicleLoadings
                .Skip(offset * pageSize)
                .Take(pageSize)
                .ToList();
        }

        public async Task<List<VehicleSummary>> FetchAsync(int offset, int pageSize)
        {
            return null;
        }
    }


    public class DispatchVehicleFragment : BaseFragment<MobileUser>, AdapterView.IOnItemClickListener
    {
        private IMobileCommandEnvelopeRepository _commandEnvelope;
        protected DispatchVehiclesFragemntListAdapter _listAdapter;
        private IPurchasingClerkRepository _purchasingClerkRepository;
        private IMobileVehicleLoadingDocumentRepository _vehicleLoadingRepository;
        protected ListView _vehiclesListView;
        protected List<VehicleLoadSummary> AllVehiclesLoaded;
        private VehicleLoadSummaryRepository vehicleLoadSummaryRepository;
        protected List<VehicleSummary> VehicleSummarylist;

        public DispatchVehicleFragment() : base(true)
        {
        }


        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
        }


        /// <summary>
        /// The adapter is created before SetupViews runs, because SetupViews initialises the
        /// adapter and assigns it to the list view.
        /// </summary>
        public override void CreateChildViews(View parent, Android.OS.Bundle bundle)
        {
            _vehicleLoadingRepository = Resolve<IMobileVehicleLoadingDocumentRepository>();           
            VehicleSummarylist = new List<VehicleSummary>();
            vehicleLoadSummaryRepository = Resolve<VehicleLoadSummaryRepository>();
          
            _listAdapter = new DispatchVehiclesFragemntListAdapter(Activity);
            SetupViews(parent);
        }

        private void SetupViews(View parent)
        {
            SetTitle(Resource.String.DispatchVehiclesTitle);
            _vehiclesListView = parent.FindViewById<ListView>(Resource.Id.VehiclesListView);
            // Rows are read from the local database, selected by what
            // VehicleSummary.GetAquisitionsTobeLoaded returns.
            _listAdapter.Initialise(
                 new SqliteDataSource<VehicleSummary>(Resolve<Database>(),VehicleSummary.GetAquisitionsTobeLoaded()),
                       null);
            _vehiclesListView.Adapter = _listAdapter;
            _listAdapter.NotifyDataSetChanged();
            // Passing true is what subscribes the tap handler; without it, rows would not respond
            // to taps.
            ListVehicles(true);
        }

        /// <summary>
        /// Wires tap handling only when isDispatch is true; with the default false it does nothing.
        /// Each call with true subscribes one more handler to the same list view, so it is made
        /// once per view setup.
        /// </summary>
        protected virtual void ListVehicles(bool isDispatch = false)
        {
            if (isDispatch)
            {
                _vehiclesListView.ItemClick += (sender, args) =>
                {
                    // args.Position is the tapped row's index in the adapter, so the summary
                    // fetched matches the row on screen.
                    VehicleSummary selectedLoadedVehicle =_listAdapter.GetItem(args.Position);

                    // Stored before the screen switch, so the selection is already in place when
                    // the contents fragment is shown.
                    App.Put(selectedLoadedVehicle, typeof(VehicleSummary));
                    Activity.Show(typeof(DispatchVehicleContentFragment));
                };
            }
        }
    }

    public class DispatchVehiclesFragemntListAdapter : FixedSizeListAdapter<VehicleSummary>
    {
        private readonly Context context;

        public DispatchVehiclesFragemntListAdapter(Context context) : base(context)
        {
            this.context = context;
        }

        /// <summary>
        /// When Android passes a recycled row in convertView, the row is reused and its text views
        /// are read back from Tag. Lookups by id happen only when a new row is inflated.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder viewHolder;

            if (convertView == null)
            {
                LayoutInflater inflater = LayoutInflater.From(context);
                convertView = inflater.Inflate(Resource.Layout.vehicleslistviewlayout, null);

               
                var loadSummaryRegNoTv = convertView.FindViewById<TextView>(Resource.Id.LoadSummaryRegNoTv);
                var qtyLabelTv = convertView.FindViewById<TextView>(Resource.Id.QtyLabelTv);
                var loadSummaryWeightLabelTv = convertView.FindViewById<TextView>(Resource.Id.LoadSummaryWeightLabelTv);

                // The quantity label is hidden once, at inflation; recycled rows all come from
                // this branch, so it stays hidden on them.
                qtyLabelTv.Visibility = ViewStates.Gone;

                viewHolder = new ViewHolder
                {
                    DispatchSummarynameTv = loadSummaryRegNoTv,
                    DispatchSummaryweightTv = loadSummaryWeightLabelTv
                };
                
                // The holder goes in Tag so later reuse skips FindViewById. It extends
                // Java.Lang.Object because View.Tag holds a Java object.
                convertView.Tag = viewHolder;
            }
            else
            {
                viewHolder = convertView.Tag as ViewHolder;
            }

            VehicleSummary listItem = GetItem(position);

            viewHolder.DispatchSummarynameTv.Text = listItem.VehicleRegistrationNo;
            // Invariant culture keeps a dot as the decimal separator on every device locale: a
            // weight of 1250.5 shows as "1250.5 Kgs".
            viewHolder.DispatchSummaryweightTv.Text = listItem.CurrentNetWeight.ToString(System.Globalization.CultureInfo.InvariantCulture) + " Kgs";
            return convertView;
        }

        /// <summary>
        /// Holds the views of a list item so they are looked up only once.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public TextView DispatchSummarynameTv { get; set; }
            public TextView DispatchSummaryweightTv { get; set; }
            public TextView DispatchSummarynumberTv { get; set; }
        }
    }

}

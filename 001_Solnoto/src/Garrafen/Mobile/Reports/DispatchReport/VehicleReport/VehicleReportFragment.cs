/*
 * Shows the dispatch report's per-vehicle totals for the route held in the App store. The fragment
 * loads dispatch summaries, keeps those on that route and, if a date is stored, only that day's.
 * It then builds one VehicleSummary per transporter, with a registration number and the summed net
 * weight. Tapping a row puts that transporter's summaries into the App store and opens
 * VehicleTransactionsFragment, which reads them back by the same type key. VehicleSummaryWrap
 * groups a vehicle summary with its loading summaries, loading documents and a total weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Widget;
using Android.Views;
using System.Xml.Serialization;
using Garrafen.Core.Dispatch;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Reports.DispatchReports;
using Garrafen.Mobile.DispatchVehicle;
using Android.Content;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using global::Mobile.Common;
using global::Mobile.Common.Core.Data;
using global::Mobile.Common.Core.Views;
using Android.App;
using Android.Runtime;
using Garrafen.Mobile.Core.Envelopes;
using Garrafen.Core;
using Garrafen.Core.Routes;
using Garrafen.Mobile.Reports.DispatchReport.VehicleReport.VehicleTransactions;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Reports.AcquisitionReport;

namespace Garrafen.Mobile.Reports.DispatchReport.VehicleReport
{
    class VehicleReportFragment : BaseFragment<MobileUser>, AdapterView.IOnItemClickListener
    {
        private IMobileCommandEnvelopeRepository _commandEnvelope;
        private DispatchVehiclesFragemntListAdapter _listAdapter;
        private IPurchasingClerkRepository _purchasingClerkRepository;
        private IMobileVehicleLoadingDocumentRepository _vehicleLoadingRepository;
        private ListView _vehiclesListView;

        /// <summary>
        /// Filled once by SetupViews; the list adapter's data source is built from it.
        /// </summary>
        private List<VehicleSummary> vehicleSummarylist;
        private DispatchSummaryRepository _dispatchSummaryRepository;

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
        }

        /// <summary>
        /// Resolves the repositories and adapter that SetupViews uses, so these steps must come
        /// first.
        /// </summary>
        public override void CreateChildViews(View parent, Bundle bundle)
        {
            _vehicleLoadingRepository = Resolve<IMobileVehicleLoadingDocumentRepository>();
            _listAdapter = new DispatchVehiclesFragemntListAdapter(Activity);

            vehicleSummarylist = new List<VehicleSummary>();

            _dispatchSummaryRepository = Resolve<DispatchSummaryRepository>();

            // The stored RouteDetails is dereferenced next, so a route must be in the App store
            // before this fragment is created.
            var route = App.Get<RouteDetails>((RouteDetails)null);

            SetupViews(parent, route.Id);
        }

        private void SetupViews(View parent, Guid routeId)
        {
            SetTitle(Resource.String.reports_vehicles);

            // All summaries are loaded and then filtered by route in memory.
            var dispatchAgregateSummaries = _dispatchSummaryRepository.GetAll().Where(s => s.RouteId == routeId).ToList();
            var transporters = dispatchAgregateSummaries.Select(s => s.TransporterId).Distinct().ToList();

            // A stored date of default(DateTime) means the report covers all dates.
            var date = App.Get(default(DateTime));

            if (date != default(DateTime))
            {
                // TimeStamp.Date is compared for equality, so a stored date matches only when it
                // has no time part.
                dispatchAgregateSummaries = dispatchAgregateSummaries.Where(summary => summary.TimeStamp.Date == date).ToList();
                // Transporters are taken again from the filtered set, so vehicles with nothing on
                // that day drop out of the list.
                transporters = dispatchAgregateSummaries.Select(s => s.TransporterId).Distinct().ToList();
            }

            transporters.ForEach(id =>
            {
                // The registration comes from the first loading of the transporter's first summary
                // and is null when none exist. The weight adds every matching summary: net weights
                // of 120 and 80 give 200.
                var vSummary = new VehicleSummary
                    {
                        VehicleRegistrationNo = dispatchAgregateSummaries.FirstOrDefault(s=>s.TransporterId == id)?.LoadingsSummaryList.FirstOrDefault()?.TransporterRegistrationNumber,
                        CurrentNetWeight = dispatchAgregateSummaries.Where(s=>s.TransporterId == id).Sum(s=>s.NetWeight),
                        TransPorterId = id
                    };

                vehicleSummarylist.Add(vSummary);
            });

            _vehiclesListView = parent.FindViewById<ListView>(Resource.Id.generic_listview);
            _listAdapter.Initialise(new DispatVehiclechDataSource(vehicleSummarylist));
            _vehiclesListView.Adapter = _listAdapter;
            // The handler captures the route- and date-filtered list, so the next screen gets only
            // this vehicle's summaries from the same range.
            _vehiclesListView.ItemClick += (sender, args) =>
            {
                var vSummary = _listAdapter.GetItem(args.Position);
                var summaries = dispatchAgregateSummaries.Where(s => s.TransporterId == vSummary.TransPorterId);

                // Stores a deferred query over the filtered list, keyed by
                // IEnumerable<AgregateDispatchSummary>, the key VehicleTransactionsFragment reads.
                App.Put(summaries, typeof (IEnumerable<AgregateDispatchSummary>));
                Activity.Show(typeof (VehicleTransactionsFragment));
            };
        }

        public VehicleReportFragment() : base(true)
        {
        }
    }
    
    public class VehicleSummaryWrap
    {
        public VehicleSummary VehicleSummary { get; set; }

        public List<LoadingSummary> DispatchSummary { get; set; }

        /// <summary>
        /// A public field rather than a property, unlike the other members.
        /// </summary>
        public List<VehicleLoadingDocument> VehicleLoadingDocuments;

        public decimal TotalWeight { get; set; }
    }
}

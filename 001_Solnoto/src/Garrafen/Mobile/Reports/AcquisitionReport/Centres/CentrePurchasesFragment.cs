/*
 * Lists centres with their purchase weights read from SQLite and opens the next report screen for
 * the tapped centre. CreateChildViews builds the adapter and finds the list, then SetupCentres
 * binds them to a query. The route query is the default, and a subclass can pass GetInitialQuery
 * instead. A tap stores the CentreDetails in App and shows either the close-of-day receipt or
 * FarmerWeightsFragment, depending on the ReportType held in App.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Mobile.Common;
using Garrafen.Core;
using Garrafen.Core.Centre;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Reports.AquisitionReports;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Centres;
using Garrafen.Mobile.Reports.AcquisitionReport.FarmersAgregated;
using Solnoto.Mobile.Core.Reports;

namespace Garrafen.Mobile.Reports.AcquisitionReport.Centres
{
    public class CentrePurchasesFragment : BaseFragment<MobileUser>, AdapterView.IOnItemClickListener
    {
        protected CentrePurchasesListAdapter _adapter;
        private IMobileFieldAcquisitionDocumentRepository _aquisitionRepo;
        public ListView _centreListView;
        private IMobileVehicleLoadingDocumentRepository _loadingRepository;

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
           
        }

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            var reportType = App.Get<ReportType>();
            SetTitle("Purchase Report");

            _adapter = new CentrePurchasesListAdapter(Activity);
            _centreListView = parent.FindViewById<ListView>(Resource.Id.purchases_centres_listview);

            SetupCentres(reportType, GetRouteQuery());
        }

        /// <summary>
        /// Each call adds another ItemClick handler, so it should run only once per list view.
        /// </summary>
        protected void SetupCentres(ReportType reportType, string query)
        {
            ApplyQuery(query);
            _centreListView.Adapter = _adapter;
            // The same adapter serves as both the data adapter and the scroll listener.
            _centreListView.SetOnScrollListener(_adapter);

            _centreListView.ItemClick += delegate (object sender, AdapterView.ItemClickEventArgs args)
            {
                CentreDetails centre = _adapter.GetItem(args.Position);
                // Stored under the CentreDetails type, which FarmerWeightsFragment reads back with
                // App.Get<CentreDetails>().
                App.Put(centre, typeof(CentreDetails));

                // reportType is captured when SetupCentres runs and is not read again on each tap.
                Activity.Show(reportType == ReportType.CloseOfDayPurchaseReport
                    ? typeof(CloseOfDayPurchases.CloseOfDayPurchasesReceipt)
                    : typeof(FarmerWeightsFragment));
            };


        }

        /// <summary>
        /// Used by the close-of-day subclass, while this class binds the list to the route query.
        /// </summary>
        protected string GetInitialQuery()
        {
            return CentreDetails.GetCentreWeightsForPurchases();
        }

        string GetRouteQuery()
        {
            return CentreDetails.GetCentreWeightsForRoutePurchases();
        }

      
        void ApplyQuery(string query)
        {
            _adapter.Initialise(
                new SqliteDataSource<CentreDetails>(Resolve<Database>(), query));
        }
        public CentrePurchasesFragment() : base(true)
        {

        }
    }
}

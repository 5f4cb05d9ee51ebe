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
    public class CentrePurchasesFragmentCloseOfDay : CentrePurchasesFragment
    {
        public override void CreateChildViews(View parent, Bundle bundle)
        {
            // The base setup is not run: it would bind the list to the route query and attach a
            // second click handler, so one tap opened the receipt twice.
            SetTitle("Close of Day Centre");

           // The report type stored in App decides which screen opens when a centre is clicked.
           var reportType = App.Get<ReportType>();
            _adapter = new CentrePurchasesListAdapter(Activity);
            _centreListView = parent.FindViewById<ListView>(Resource.Id.purchases_centres_listview);   

            SetupCentres(reportType, GetInitialQuery());

        }

    }
}

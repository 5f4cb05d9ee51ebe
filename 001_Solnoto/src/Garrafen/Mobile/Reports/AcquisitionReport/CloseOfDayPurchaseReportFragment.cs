/*
 * Reuses the farmers report for a centre and adds a close-of-day step. After the base builds the
 * list, it shows the close button, which stores the centre id in App and opens
 * CloseOfDayPurchasesReceipt.
 */
using System;
using Android.OS;
using Android.Views;
using Mobile.Common.Core.Data;
using Garrafen.Core;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Mobile.Centres;
using Garrafen.Mobile.Reports.AcquisitionReport.FarmerTransactions;
using Garrafen.Mobile.Reports.Base.Centres;
using Garrafen.Mobile.Reports.Base.Centres.Farmers;
using Garrafen.Mobile.Reports.CloseOfDayPurchases;

namespace Garrafen.Mobile.Reports.AcquisitionReport
{
    public class CloseOfDayPurchaseReportFragment : FarmersReportFragment
    {
        public override void CreateChildViews(View parent, Bundle bundle)
        {
            // Stores the CentreReport again, keyed by its type, before the base's SetupFarmers
            // reads it back.
            CentreReport centreReport = App.Get<CentreReport>(null);
            App.Put(centreReport, typeof(CentreReport));

            base.CreateChildViews(parent, bundle);

            SetTitle(2131165377);
            // Must come after the base call, because the base sets this button to Gone.
            CloseCenterButton.Visibility = ViewStates.Visible;
            CloseCenterButton.Click += (a, b) =>
            {
                // centreid is set by the base from the CentreReport; it is Guid.Empty if no report
                // was found.
                App.Put(centreid,typeof(Guid));
                Activity.Show(typeof(CloseOfDayPurchasesReceipt));
            };
        }
    }
}

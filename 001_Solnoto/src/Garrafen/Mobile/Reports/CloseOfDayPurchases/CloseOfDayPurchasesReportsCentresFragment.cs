/*
 * Close-of-day variant of the centres report. It loads every acquisition document off the UI
 * thread and groups them by centre id into one summary entry per centre. It then hands that list
 * to the base class's close-of-day setup on the UI thread and hides the progress loader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Mobile.Reports.Base.Centres;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Locations;

namespace Garrafen.Mobile.Reports.CloseOfDayPurchases
{
   public class CloseOfDayPurchasesReportsCentresFragment:CentresReportFragment
        
    {
      
        public override void CreateChildViews(View parent, Bundle bundle)
        {
            base.CreateChildViews(parent, bundle);

            var centreList  = new List<MobileCentre>();

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {

                Android.OS.Process.SetThreadPriority(Android.OS.ThreadPriority.Background);
                try
                 {
                    _acquisitions = _documentRepository.GetAll().ToList();

                    // Distinct ids give one summary entry per centre, however many acquisitions
                    // each centre has.
                    var centres = _acquisitions.Select(g => g.CentreId).Distinct().ToList();

                        centres.ForEach(e => {
                            // FarmerCount holds the summed net weight of the centre's
                            // acquisitions, not a count. Name and CostCentreName both take the
                            // name of the centre's first acquisition.
                            var mcentre = new MobileCentre
                            {
                                Id = e,
                                CostCentreName = _acquisitions.Where(i => i.Centre.Id == e).Select(i => i.Centre.Name).FirstOrDefault(),
                                RouteId = _acquisitions.Where(i => i.Centre.Id == e).Select(i => i.Route.Id).FirstOrDefault(),
                                Name = _acquisitions.Where(i => i.Centre.Id == e).Select(i => i.Centre.Name).FirstOrDefault(),
                                DateLastUpdated = _acquisitions.Select(i => i.Centre.DateLastUpdated).FirstOrDefault(),
                                FarmerCount = _acquisitions.Where(i => i.Centre.Id == e).Sum(i => i.NetWeight)

                            };
                            centreList.Add(mcentre);
                        });

                    }
                        catch (Exception e)
                       {
                        Console.WriteLine(e);
                    }


            }).ContinueWith((t) =>
            {
                SetUpForCloseOfdayReport(centreList);
                _ProgressLoader.Visibility = Android.Views.ViewStates.Gone;

            }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());

        }


    }
}

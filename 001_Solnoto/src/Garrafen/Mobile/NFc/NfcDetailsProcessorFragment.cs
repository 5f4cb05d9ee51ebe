/*
 * Turns a code taken from the app-wide App store into an acquisition session for one farmer and
 * one buying centre. CreateChildViews resolves the repositories and looks up the farmer on a
 * background task, then continues on the UI thread. Unknown codes get an error dialog. A farmer
 * with one centre link goes straight on, several links open a centre picker, and none gets an
 * error. The chosen centre's route must be assigned to the current user's purchasing clerk.
 * LoadAquisitionTask then fills the static FarmerNfcDetails, and its completion action stores it
 * in App and shows AcquisitionFragment.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;

using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Repository.Master;
using Solnoto.Core.Repository.Master.CentreRepositories;
using Solnoto.Core.Repository.Master.CostCentreRepositories;

using Garrafen.Core;
using Garrafen.Core.FieldAcquisition;
using Garrafen.Core.MasterData;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Core.NFC;
using Garrafen.Core.Routes;
using Garrafen.Core.Storage;
using Garrafen.Mobile.DispatchVehicle;
using Garrafen.Mobile.Routes;
using MobileFarmerCentreRepository = Garrafen.Core.MasterData.Repositories.MobileFarmerCentreRepository;

namespace Garrafen.Mobile.NFc
{

    using global::Mobile.Common.Core;

    using MobileFarmerCentre = Garrafen.Core.MasterData.Entities.MobileFarmerCentre;

    public class NfcDetailsProcessorFragment : global::Mobile.Common.BaseFragment<MobileUser>
    {
        /// <summary>
        /// These fields are static so the nested LoadAquisitionTask can reach them without a
        /// fragment reference. They hold whatever the last CreateChildViews assigned, and every
        /// instance shares them.
        /// </summary>
        private static ICentreRepository _centreRepository;
        /// <summary>
        /// Written by LoadAquisitionTask.DoInBackground and read by the completion action that runs
        /// after it.
        /// </summary>
        private static FarmerNfcDetails _farmerNfcDetails;
        private static IRouteRepository _routesRepository;
        private static IPurchasingClerkRepository _urchasingClerkRepository;

        private Database _database;
        private List<MobileFarmerCentre> _farmercentres;
        private IMobileFieldAcquisitionDocumentRepository _aquisitionRepo;
        private IFarmerRepository _farmerRepository;
        private MobileCentre _mobileCentre;
        private MobileFarmer _mobilefarmer;
        private MobileFarmerCentreRepository _mobileFarmerCentreRepository;
        private MobileRoute _mobileRoute;

        public NfcDetailsProcessorFragment() : base(true)
        {
        }

        public override void CreateChildViews(global::Android.Views.View parent, Bundle bundle)
        {
            base.SetTitle(@"Processing nfc data...");
            // Both lambdas capture this variable. If resolving or the lookup throws before
            // GetFarmerDetailsForNfc returns, it stays empty and the not-found dialog shows an
            // empty code.
            string code = "";
            // The continuation has no options, so it runs on the caller's synchronization context
            // whether or not the work succeeded; exceptions are already caught inside.
            Task.Factory.StartNew(() =>
            {
                Android.OS.Process.SetThreadPriority(ThreadPriority.Background);
                try
                {
                    _routesRepository = this.Resolve<IRouteRepository>();
                    _urchasingClerkRepository = this.Resolve<IPurchasingClerkRepository>();
                    _centreRepository = this.Resolve<ICentreRepository>();
                    _farmerRepository = this.Resolve<IFarmerRepository>();
                    this._aquisitionRepo = this.Resolve<IMobileFieldAcquisitionDocumentRepository>();
                    this._mobileFarmerCentreRepository = this.Resolve<MobileFarmerCentreRepository>();
                    _database = this.Resolve<Database>();
                    code = this.GetFarmerDetailsForNfc();
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine(e);
                }

            }).ContinueWith(t =>
            {
                this.ProcessonUiThread(code);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Consumes the string stored in App, loads the matching farmer into _mobilefarmer, and
        /// returns the string even when the lookup finds nothing or throws.
        /// </summary>
        private string GetFarmerDetailsForNfc()
        {
            var nullableString = this.App.Get<string>();
            if (nullableString == null)
            {
                // On null or empty input, _mobilefarmer is left as it was, so ProcessonUiThread
                // shows the not-found dialog unless a farmer was loaded earlier.
                Activity.GoBackTo(typeof(RoutesFragment));
                return nullableString;
            }

            string code = nullableString;

            if (string.IsNullOrEmpty(code))
            {
                Activity.GoBackTo(typeof(RoutesFragment));
            }
            else
            {
                // The code is removed before the lookup, so it is consumed once even if the lookup
                // throws.
                this.App.Remove<string>();
                try
                {
                    // A thrown lookup is only logged, and _mobilefarmer keeps its previous value.
                    this._mobilefarmer = this._farmerRepository.GetFarmerByFarmerCode(this._database, code);
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine(e);
                }
               
            }

            return nullableString;
        }

        private void ProcessonUiThread(string code)
        {
            // Branches only on whether a farmer was loaded, not on the returned code.
            if (this._mobilefarmer != null)
            {
                ProcessFarmerForAquisition(this._mobilefarmer);
            }
            else
            {
                new AlertDialog.Builder(Activity).SetTitle("Error")
                    .SetMessage(
                        string.Format("Farmer with code: {0} not found please verify your card and try again", code))
                    .SetNeutralButton("OK", (a, b) => { Activity.ShowRootFragment(typeof(RoutesFragment)); })
                    .SetCancelable(false)
                    .Show();
            }
        }

        /// <summary>
        /// Its Ok button opens the date picker, and cancelling the picker brings this alert back,
        /// so the two keep alternating until a date is picked.
        /// </summary>
        private void ShowHarvestDateAlert()
        {
            new AlertDialog.Builder(Activity)
                .SetCancelable(false)
                .SetTitle("Harvest date")
                .SetMessage(@"Kindly set the harvest Date before proceeding")
                .SetNeutralButton(@"Ok", (a, b) => { ShowDatePickerDialog(); })
                .Show();
        }

        private void ProcessFarmerForAquisition(MobileFarmer farmer)
        {
            // The links are kept in a field; the picker reads its own argument instead.
            this._farmercentres = this._mobileFarmerCentreRepository.GetByFarmerId(farmer.Id).ToList();
            if (this.IsFarmerInManyCentres(this._farmercentres))
            {
                this.ShowCentreDialog(this._farmercentres);
            }
            else
            {
                // Reaching here means at most one link exists, so Any selects exactly the one-link
                // case.
                if (this._farmercentres.Any())
                {
                    Guid id = this._farmercentres.FirstOrDefault().CentreId;
                    var centre = _centreRepository.GetById(id);
                    var route = centre.Route;
                    // The clerk is found by the logged-in user's id. The check pairs that clerk's
                    // id with the id of the centre's route.
                    var purchasing = Resolve<IPurchasingClerkRepository>().GetByUserId(Resolve<Database>(), User.Id);
                    bool isvalid = _routesRepository.IsRouteAssignedToClerk(Resolve<Database>(), purchasing.Id, route.Id);
                    if (!isvalid)
                    {
                        new AlertDialog.Builder(Activity).SetTitle("Error").SetMessage("Farmer From Invalid Route")
                            .SetNeutralButton("OK",
                                (a, b) => { Activity.ShowRootFragment(typeof(RoutesFragment)); })
                            .SetCancelable(false)
                            .Show();
                        return;
                    }
                    // Centre and route loading runs in the task's background step; the action
                    // below runs only after it finishes.
                    new LoadAquisitionTask(this.Activity,
                        () =>
                            {
                                // The action reads the static details that DoInBackground just
                                // assigned.
                                this.App.Put(_farmerNfcDetails, typeof(FarmerNfcDetails));

                                // SHow AcquisitionFragment
                                this.Activity.ShowRootFragment(typeof(AcquisitionFragment));
                            },
                        id,
                        _mobilefarmer).Execute();
                }
                else
                {
                    new AlertDialog.Builder(Activity).SetTitle("Error")
                        .SetMessage("Farmer yet to be assigned any buying centres")
                        .SetNeutralButton("OK", (a, b) => { Activity.ShowRootFragment(typeof(RoutesFragment)); })
                        .SetCancelable(false)
                        .Show();
                }
            }
        }

        /// <summary>
        /// Counts links, not distinct centres. For example, two rows for the same centre return
        /// true, and the picker then lists a single name.
        /// </summary>
        private bool IsFarmerInManyCentres(IEnumerable<MobileFarmerCentre> centres)
        {
            if (centres == null)
            {
                return false;
            }

            return centres.Count() > 1;
        }

        private void ShowCentreDialog(List<MobileFarmerCentre> centres)
        {
            // The id list and the adapter are filled in the same order, so e.Which indexes back
            // into it. For example, links A, B, A give ids [A, B], and tapping the second item
            // picks B.
            List<Guid> uniqueCentreIds = centres.Select((c => c.CentreId)).Distinct().ToList();
            var centrenames = new List<string>();
            // Each centre is shown with the name from its first link row.
            uniqueCentreIds.ForEach(id => { centrenames.Add(centres.Where(c => c.CentreId == id).Select(n => n.CentreName).FirstOrDefault());});

            var builder = new AlertDialog.Builder(this.Activity);
            builder.SetTitle("Select Centre");
            var arradapter = new ArrayAdapter<string>(this.Activity, Android.Resource.Layout.SelectDialogItem);

            centrenames.ToList().ForEach((s) => arradapter.Add(s));

            builder.SetAdapter(
                arradapter,
                (sender, e) =>
                {
                    int index = e.Which;
                    Guid centreId = uniqueCentreIds[index];
                    Centre centre = _centreRepository.GetById(centreId);
                    var route = centre.Route;
                    // This path uses the static clerk repository, while the single-centre path
                    // resolves a new one. Both look up the clerk by user id.
                    var purchasing = _urchasingClerkRepository.GetByUserId(Resolve<Database>(), User.Id);
                    bool isvalid = _routesRepository.IsRouteAssignedToClerk(Resolve<Database>(), purchasing.Id, route.Id);
                    if(!isvalid)
                    {
                        new AlertDialog.Builder(Activity).SetTitle("Error").SetMessage("Farmer From Invalid Route")
                            .SetNeutralButton("OK", (a, b) => { Activity.ShowRootFragment(typeof(RoutesFragment)); })
                            .SetCancelable(false)
                            .Show();
                        return;
                    }
                    new LoadAquisitionTask(this.Activity,
                                           () =>
                                               {
                                                this.App.Put(_farmerNfcDetails, typeof(FarmerNfcDetails));

                                                // SHow AcquisitionFragment
                                                this.Activity.ShowRootFragment(typeof(AcquisitionFragment));
                                               },
                                           centreId,
                                           _mobilefarmer).Execute();
                }).SetCancelable(false)
                .SetNeutralButton(
                "Cancel",
                (a, b) => { this.Activity.ShowRootFragment(typeof(RoutesFragment)); })
                .Show();
        }

        /// <summary>
        /// Returns true when the repository reports the route as dispatched. Otherwise it shows an
        /// error and returns false at once, without waiting for the user.
        /// </summary>
        protected bool IsRouteValid(Guid id)
        {
            if (!this._aquisitionRepo.IsRouteDispatched(id))
            {
                new global::Mobile.Common.Core.ErrorAlertBuilder(this.Activity).Build(
                    "Invalid Action,Validation Exception",
                    new RoutePurchaseValidationException(
                        "Previous Routes Should be loaded and dispactched first, Before moving to this Route"),
                    Resource.Drawable.ExclaimIcon,
                    () =>
                    {
                        // If GoToFragment's result contains "VehicleLoading", the alert's action
                        // opens vehicle loading; any other result opens dispatch.
                        if (this._aquisitionRepo.GoToFragment(id).Contains("VehicleLoading"))
                        {
                            this.Activity.Show(typeof(LoadVehicleEntryFragment));
                            return;
                        }

                        this.Activity.Show(typeof(DispatchVehicleFragment));
                    })
                    .Show();

                return false;
            }

            return true;
        }
        private void ShowDatePickerDialog()

        {
            DateTime now = DateTime.Now;
            var isset = false;

            // DatePickerDialog months are zero-based, so the dialog opens on today's date via
            // now.Month - 1.
            var dialogPlucking = new DatePickerDialog(this.Context, (sender, e) =>
            {

                DateTime pluckingdate = e.Date;
                try
                {
                    string date = pluckingdate.ToString("dd-MM-yyyy");
                    // Today or an earlier date is stored as a PluckingDate in App, and then the
                    // farmer lookup runs again on the UI thread.
                    if (pluckingdate <= DateTime.Today)
                    {
                        PluckingDate d = new PluckingDate(pluckingdate);
                        App.Put(d, typeof(PluckingDate));

                        this.GetFarmerDetailsForNfc();
                        isset = true;
                    }
                    else
                    {
                        // A future date only raises a toast; nothing is stored and the dialog is
                        // not shown again.
                        Toast.MakeText(Context, "Please Select a date before today.", ToastLength.Long).Show();
                    }
                }
                catch (System.FormatException ex)
                {
                    System.Console.WriteLine(ex.StackTrace);
                }

            }, now.Year, now.Month - 1, now.Day);
            dialogPlucking.Show();
            dialogPlucking.CancelEvent += (a, b) =>
            {
                Toast.MakeText(this.Context, "canceled", ToastLength.Long).Show();
                this.ShowHarvestDateAlert();
            };
        }

        /// <summary>
        /// An Android AsyncTask. OnPreExecute shows a progress dialog, and DoInBackground builds
        /// FarmerNfcDetails from the farmer, centre and route into the outer static field.
        /// OnPostExecute hides the dialog and runs the completion action.
        /// </summary>
        internal class LoadAquisitionTask : AsyncTask
        {
            private readonly Guid _centreId;
            private readonly Context _context;
            private readonly MobileFarmer _mobileFarmer;
            private readonly Action completeAction;
            private ProgressDialog _progressDialog;

            public LoadAquisitionTask(
                Context context,
                Action action,
                Guid centreId,
                MobileFarmer mobileFarmer)
            {
                this._context = context;
                this.completeAction = action;
                this._centreId = centreId;
                this._mobileFarmer = mobileFarmer;
            }

            protected override void OnPreExecute()
            {
                base.OnPreExecute();

                this._progressDialog = ProgressDialog.Show(this._context, "Processing NFC", "Please wait...");
            }

            protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
            {
                // The cast throws if the repository returns a centre that is not a MobileCentre.
                var mobilecentre = (MobileCentre)_centreRepository.GetById(_centreId);

                var route = _routesRepository.GetById(mobilecentre.RouteId);
                _farmerNfcDetails = new FarmerNfcDetails(_mobileFarmer, mobilecentre, (MobileRoute)route);
                // The result only marks completion; OnPostExecute does not read it.
                return true;
            }

            protected override void OnPostExecute(Java.Lang.Object result)
            {
                base.OnPostExecute(result);

                // The dialog is hidden before the action runs, and the action then swaps the
                // visible fragment.
                this._progressDialog.Hide();

                this.completeAction.Invoke();
            }
        }
    }
}

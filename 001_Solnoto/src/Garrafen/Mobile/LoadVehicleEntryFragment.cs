/*
 * Builds a cascading loading form of harvest date, route, centre, commodity, grade and vehicle
 * spinners, each filled from field acquisition details narrowed by the choice above it. When a
 * level has only one distinct value, its spinner is disabled and that value is applied at once, so
 * the cascade goes on without input. Otherwise a placeholder is put at position 0 and the choice
 * comes from the selection handler. Choices are written into the shared loading document and the
 * shared details list. The floating button checks them, stores them in the app cache and opens the
 * loading home screen, while back and the options menu ask before clearing the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Garrafen.Core;
using Garrafen.Core.LoadVehicle;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Core.Storage;
using Garrafen.Core.VehicleLoadingUnloading;
using Garrafen.Mobile.FieldAcquisition;
using Garrafen.Mobile.Routes;
using Android.OS;
using Android.Views;
using Android.Widget;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Mobile.Common;

namespace Garrafen.Mobile
{
    public class LoadVehicleEntryFragment : BaseFragment<MobileUser>, AdapterView.IOnItemClickListener
    {
        IMobileFieldAcquisitionDocumentRepository _acquisitionDocumentRepository;
        Spinner _centreSpinner;
        /// <summary>
        /// _commodity and _commodityGrade stay Guid.Empty until a commodity and grade are chosen or
        /// applied automatically; OnFabClicked refuses to go on while either is empty.
        /// </summary>
        Guid _commodity;
        Guid _commodityGrade;
        Spinner _commoditygradeSpinner;
        Spinner _harvestDateSpinner;
        Spinner _commoditySpinner;
        Database _database;
        /// <summary>
        /// Created with a new id each time the views are built; every spinner level writes its
        /// choice into it, and OnFabClicked puts it into the app cache.
        /// </summary>
        MobileVehicleLoadingDocument _document;
        EditText _drivenameText;
        TextView _errorLabel;
        TextView CentreLabel;
        /// <summary>
        /// Narrowed as each centre, commodity and grade is chosen; OnFabClicked filters it once
        /// more by harvest date, centre and route before caching it.
        /// </summary>
        List<FieldAquistionDetails> _fieldAquistionDetails;
        LaodingDetails _loadiDetails;
        IMobileVehicleLoadingDocumentRepository _loadingDocumentRepository;
        IPurchasingClerkRepository _purchasingClerkRepository;
        Spinner _routeSpinner;
        ITransporterRepository _transporterRepository;
        VehicleLoadSummaryRepository _loadSummaryRepository;
        Spinner _transporterSpinner;

        /// <summary>
        /// Reassigned by SetUpTransporterSpinner to the vehicles left after exclusion; the vehicle
        /// selection handler indexes this field when it fires, so it reads the latest list.
        /// </summary>
        List<TransPorterDetails> allActiveTransPorters;
        /// <summary>
        /// Vehicle ids of every existing loading summary, fetched when the route spinner is set up
        /// and consulted by the grade checks.
        /// </summary>
        List<Guid> loadedTransporters;
        // Each spinner keeps only the handler of its latest setup, so a handler built over an
        // earlier route, centre or commodity's list does not run again.
        EventHandler<AdapterView.ItemSelectedEventArgs> _routeSelected, _centreSelected, _commoditySelected, _gradeSelected;

        public LoadVehicleEntryFragment() : base(true)
        {
        }

        /// <summary>
        /// Required by the listener interface; clicks are ignored, and choices arrive through the
        /// spinners' ItemSelected handlers.
        /// </summary>
        public void OnItemClick(AdapterView parent, View view, int position, long id) { }

        /// <summary>
        /// The first task only lowers a pool thread's priority; the real work runs in the
        /// continuation, which is scheduled on the synchronization context captured here, so view
        /// lookups and adapters run on the UI thread.
        /// </summary>
        public override void CreateChildViews(View parent, Bundle bundle)
        {
            Task.Factory.StartNew(() => { Android.OS.Process.SetThreadPriority(ThreadPriority.Background); })
                .ContinueWith(t =>
                {
                    // Clearing the cache first drops values held from an earlier loading before a
                    // new document with a new id is created.
                    App.ClearCache();
                    _document = new MobileVehicleLoadingDocument {Id = Guid.NewGuid()};
                    _loadiDetails = new LaodingDetails();
                    _purchasingClerkRepository = Resolve<IPurchasingClerkRepository>();
                    _acquisitionDocumentRepository = Resolve<IMobileFieldAcquisitionDocumentRepository>();
                    _loadingDocumentRepository = Resolve<IMobileVehicleLoadingDocumentRepository>();
                    _transporterRepository = Resolve<ITransporterRepository>();
                    _loadSummaryRepository = Resolve<VehicleLoadSummaryRepository>();
                    _database = Resolve<Database>();

                    _errorLabel = parent.FindViewById<TextView>(Resource.Id.errorlabel);
                    _drivenameText = parent.FindViewById<EditText>(Resource.Id.drivernameText);
                    _harvestDateSpinner = parent.FindViewById<Spinner>(Resource.Id.harvestdatespinner);
                    // Spinner fields and repositories must be assigned before PopulateFields,
                    // because a single harvest date makes it run the whole cascade at once.
                    SetupFormFields(parent);
                    SetupFab(Resource.Drawable.newOrder);
                    ShowFab();
                    EnableFab();
                    PopulateFields(parent);
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void SetupFormFields(View parent)
        {
            SetTitle("Loading");
            _centreSpinner = parent.FindViewById<Spinner>(Resource.Id.centreSpinner);
            _transporterSpinner = parent.FindViewById<Spinner>(Resource.Id.transporterSpinner);
            _commoditySpinner = parent.FindViewById<Spinner>(Resource.Id.commodityspinner);
            _commoditygradeSpinner = parent.FindViewById<Spinner>(Resource.Id.commoditygradespinner);
            _routeSpinner = parent.FindViewById<Spinner>(Resource.Id.routespinner);
        }

        /// <summary>
        /// Lists distinct harvest dates as culture-dependent month-and-day text from the "m"
        /// pattern. With two or more dates a placeholder goes first, so position p maps to dates[p
        /// - 1]; with two dates, position 2 selects the second. With exactly one date there is no
        /// placeholder, the spinner is disabled and that date is applied directly.
        /// </summary>
        private void PopulateFields(View parent)
        {
            List<FieldAquistionDetails> fieldAquisitionDetails =
                _acquisitionDocumentRepository.GetFieldAquistionDetails(_database);
            DateTime harvestDate = new DateTime();
            List<DateTime> dates =
                fieldAquisitionDetails.Select(d => d.HarvestDate.Date).Distinct().ToList();
            List<string> dateItems =
                dates.Select(time => string.Format("{0:m}", time)).ToList();
            if (dateItems.Count > 1)
            {
                dateItems.Insert(0, "--Select--");
            }
            var adapter = new
                ArrayAdapter<string>(Activity, Resource.Layout.spinneritem, dateItems);
            _harvestDateSpinner.Adapter = adapter;

            // Position 0 is the placeholder and is ignored. The full details list is passed on,
            // not only the chosen date's rows; the date filter is applied in OnFabClicked.
            _harvestDateSpinner.ItemSelected += (sender, e) =>
            {
                if (dates.Any())
                {
                    if (e.Position == 0)
                    {
                        return;
                    }
                    harvestDate = dates.ElementAt(e.Position - 1);
                    _loadiDetails.HarvestDate = harvestDate.Date;
                    SetUpDynamicSpinners(parent, fieldAquisitionDetails, harvestDate);
                    return;
                }
                return;
            };
            _harvestDateSpinner.Enabled = dateItems.Count > 1;
            // With a single date the handler above sees position 0 and returns, so only this call
            // applies it. With no dates nothing further is set up and the later spinners stay
            // empty.
            if (dateItems.Count == 1)
            {
                harvestDate = dates.ElementAt(0);
                _loadiDetails.HarvestDate = harvestDate;
                SetUpDynamicSpinners(parent, fieldAquisitionDetails, harvestDate);
            }
        }

        /// <summary>
        /// Fills the route spinner and attaches the clerk and user to the document. Route names and
        /// ids are each made distinct in the order of the details, so position p after the
        /// placeholder maps to routIds[p - 1], which holds when each route id has one name. An
        /// empty details list shows an alert and returns to the routes screen instead.
        /// </summary>
        private void SetUpDynamicSpinners(View parent, List<FieldAquistionDetails> fieldAquisitionDetails,
            DateTime harvestDate)
        {
            List<FieldAquistionDetails> filteredDetails = new List<FieldAquistionDetails>();
            _fieldAquistionDetails = fieldAquisitionDetails;
            if (fieldAquisitionDetails.Count == 0)
            {
                AlertDialog(parent, "Oops!", " Nothing here to load",
                    () => { Activity.ShowRootFragment(typeof (RoutesFragment)); });
                return;
            }
            // Vehicle ids with loadings and all active vehicles are fetched here for the grade
            // checks further down the cascade.
            loadedTransporters =
                _loadSummaryRepository.GetAllLoadings().Select(s => s.VehicleId).ToList();
            allActiveTransPorters = _transporterRepository.GetAllActiveTransporters(_database);
            List<String> routeItems = new List<String>();
            IEnumerable<Guid> routIds = fieldAquisitionDetails.Select(f => f.RouteId).Distinct();
            var selectedRouteId = Guid.Empty;
            routeItems =
                fieldAquisitionDetails.Select(r => r.RouteName).Distinct().ToList();
            // A single route is applied at once and its spinner disabled; with several, a
            // placeholder leads the list and the choice waits for the handler.
            if (routIds.Count() == 1)
            {
                _routeSpinner.Enabled = false;
                selectedRouteId = routIds.Single();
                filteredDetails = fieldAquisitionDetails;
                _fieldAquistionDetails = fieldAquisitionDetails;
                _document.RouteId = selectedRouteId;
                SetUpCentreSpinner(filteredDetails, parent);
            }
            else
            {
                routeItems.Insert(0, "--Select--");
                _routeSpinner.Enabled = true;
            }
            var adapterRoutes = new
                ArrayAdapter<string>(Activity, Resource.Layout.spinneritem, routeItems);
            _routeSpinner.Adapter = adapterRoutes;
            _routeSpinner.ItemSelected -= _routeSelected;
            _routeSelected = delegate(object a, AdapterView.ItemSelectedEventArgs b)
            {
                // Position 0 is either the placeholder or, with one route, the route already
                // applied above, so it is skipped. For routes R1 and R2 the items are placeholder,
                // R1, R2, and position 1 gives routIds[0].
                var pos = _routeSpinner.SelectedItemPosition;
                if (_routeSpinner.SelectedItemPosition == 0)
                {
                    return;
                }
                selectedRouteId = routIds.ElementAt(pos - 1);
                filteredDetails =
                    fieldAquisitionDetails.Where(d => d.RouteId == selectedRouteId).Select(e => e).ToList();

                _document.RouteId = selectedRouteId;
                SetUpCentreSpinner(filteredDetails, parent);
            };
            _routeSpinner.ItemSelected += _routeSelected;
            // The clerk for the signed-in user is cast to the mobile type the document holds; this
            // runs for any route count, after the spinner is wired.
            var purchasingClerk = (PurchasingClerk) _purchasingClerkRepository.GetByUserId(_database, User.Id);
            _document.PurchasingClerk = (MobilePurchasingClerk) purchasingClerk;
            _document.User = User;
        }

        private void ToastText(string s)
        {
            Toast.MakeText(Activity, s, ToastLength.Long).Show();
        }

        /// <summary>
        /// Same pattern as the route spinner, for centres within the chosen rows: one centre is
        /// applied and the spinner disabled, several get a placeholder and wait for a choice. For
        /// centres A and B the items are placeholder, A, B; position 2 picks index 1 of the
        /// distinct centre ids, B's id when names and ids keep the same order.
        /// </summary>
        private void SetUpCentreSpinner(List<FieldAquistionDetails> filteredDetails, View parent)
        {
            List<String> centreItems =
                (filteredDetails).Select(c => c.CentreName).Distinct().ToList();
            if (centreItems.Count > 1)
            {
                centreItems.Insert(0, "-- Select --");
            }
            var centeradapter = new ArrayAdapter<string>(Activity, Resource.Layout.spinneritem, centreItems);
            _centreSpinner.Adapter = centeradapter;
            if (centreItems.Count == 1)
            {
                _document.CentreId = filteredDetails.Select(d => d.CentreId).FirstOrDefault();
                _centreSpinner.Enabled = false;
                SetUpcommoditySpinner(filteredDetails, parent);
            }
            else
            {
                _centreSpinner.Enabled = true;
            }
            _centreSpinner.ItemSelected -= _centreSelected;
            _centreSelected = (a, b) =>
            {
                if (_centreSpinner.SelectedItemPosition == 0)
                {
                    return;
                }
                _document.CentreId =
                    filteredDetails.Select(f => f.CentreId).Distinct().ToList()[_centreSpinner.SelectedItemPosition - 1];

                // The route is re-read from the first row of the chosen centre, so the document's
                // route comes from a row of that centre.
                _document.RouteId =
                    filteredDetails.Where(f => f.CentreId == _document.CentreId).Select(i => i.RouteId).FirstOrDefault();

                // This narrowed list becomes the shared details list and feeds the commodity
                // spinner.
                _fieldAquistionDetails =
                    filteredDetails.Where(f => f.CentreId == _document.CentreId)
                                   .Distinct()
                                   .ToList();

                SetUpcommoditySpinner(_fieldAquistionDetails, parent);
                return;
            };
            _centreSpinner.ItemSelected += _centreSelected;
        }

        /// <summary>
        /// Lists commodity names for the document's current centre. With one name the spinner is
        /// disabled and the first row's commodity id is applied, going on to grades only when that
        /// id is not empty. With several, position p maps to the (p - 1)th distinct commodity id of
        /// the centre's rows. With no rows for the centre the list is empty and no grade spinner is
        /// set up.
        /// </summary>
        private void SetUpcommoditySpinner(List<FieldAquistionDetails> filteredDetails, View parent)
        {
            List<String> commodityItems =
                filteredDetails.Where(d => d.CentreId == _document.CentreId)
                               .Select(c => c.CommodityName)
                               .Distinct()
                               .ToList();

            if (commodityItems.Count > 1)
            {
                commodityItems.Insert(0, "-- Select --");
                _commoditySpinner.Enabled = true;
            }
            var commodityAdapter = new ArrayAdapter<string>(Activity, Resource.Layout.spinneritem, commodityItems);
            _commoditySpinner.Adapter = commodityAdapter;
            if (commodityItems.Count == 1)
            {
                _commoditySpinner.Enabled = false;
                _commodity = filteredDetails.FirstOrDefault().CommodityId;
                if (_commodity != Guid.Empty)
                {
                    SetUpGradesSpinner(filteredDetails, _commodity, parent);
                }
            }
            _commoditySpinner.ItemSelected -= _commoditySelected;
            _commoditySelected = (sender, e) =>
            {
                if (e.Position == 0)
                {
                    return;
                }
                _commodity =
                    filteredDetails.Where(d => d.CentreId == _document.CentreId)
                                   .Select(d => d.CommodityId).Distinct().ElementAt(e.Position - 1);

                // The shared details are narrowed to the chosen commodity before grades are
                // listed.
                _fieldAquistionDetails =
                    filteredDetails.Where(d => d.CommodityId == _commodity).ToList();
                SetUpGradesSpinner(_fieldAquistionDetails, _commodity, parent);
                return;
            };
            _commoditySpinner.ItemSelected += _commoditySelected;
        }

        /// <summary>
        /// Lists grade names for the given commodity and makes those rows the shared details. A
        /// single grade is applied and its spinner disabled; several get a placeholder, and
        /// position p maps to the (p - 1)th distinct grade id. Once a grade is known, the vehicle
        /// spinner is rebuilt from the matching rows.
        /// </summary>
        private void SetUpGradesSpinner(List<FieldAquistionDetails> fieldAquistions, Guid selectedCommodity,
            View parent)
        {
            List<FieldAquistionDetails> grades =
                fieldAquistions.Where(details => details.CommodityId == selectedCommodity).ToList();
            _fieldAquistionDetails = grades;
            List<String> gradesItems =
                grades.Select(i => i.CommodityGradeName).Distinct().ToList();
            if (gradesItems.Count > 1)
            {
                gradesItems.Insert(0, "-- Select --");
                _commoditygradeSpinner.Enabled = true;
            }
            var gradesAdapter = new ArrayAdapter<string>(Activity, Resource.Layout.spinneritem, gradesItems);
            _commoditygradeSpinner.Adapter = gradesAdapter;
            if (gradesItems.Count == 1)
            {
                _commoditygradeSpinner.Enabled = false;
                _commodityGrade = grades.FirstOrDefault().CommodityGradeId;
                // When a vehicle is already set, only one active vehicle remains and loadings
                // exist, the repository is asked whether this grade may go onto that vehicle; a
                // refusal shows the dispatch message and hides the button, otherwise the grade is
                // stored on the document and the vehicle spinner rebuilt.
                if (_document.TransporterId != Guid.Empty)
                {
                    if (allActiveTransPorters.Count == 1)
                    {
                        if (loadedTransporters.Any())
                        {
                            if (!_loadSummaryRepository.CanLoadGradeToVehicle(_document.TransporterId, _commodityGrade))
                            {
                                _errorLabel.Visibility = ViewStates.Visible;
                                _errorLabel.Text =
                                    "Dispatch the loaded commodity before attempting to load another";
                                HideFab();
                            }
                            else
                            {
                                ShowFab();
                                _document.CommodityGardeId = _commodityGrade;
                                SetUpTransporterSpinner(fieldAquistions, parent);
                            }
                        }
                    }
                }
            }
            // This runs for every single-grade case, also after the check above;
            // SetUpTransporterSpinner clears the document's vehicle each time it runs.
            if (gradesItems.Count == 1)
            {
                _commoditygradeSpinner.SetSelection(0);
                SetUpTransporterSpinner(fieldAquistions, parent);
            }

            _commoditygradeSpinner.ItemSelected -= _gradeSelected;
            _gradeSelected = (sender, e) =>
            {
                if (e.Position == 0)
                {
                    return;
                }
                _commodityGrade = grades.Select(g => g.CommodityGradeId).Distinct().ElementAt(e.Position - 1);

                _fieldAquistionDetails =
                    grades.Where(g => g.CommodityGradeId == _commodityGrade).ToList();
                // The check here runs only when the document holds a vehicle object, a single
                // active vehicle remains and that vehicle's id is among the loaded ones; a refusal
                // shows the error label, hides the button and stops before the vehicle spinner is
                // rebuilt.
                if (_document.Transporter != null)
                {
                    if (allActiveTransPorters.Count() == 1)
                    {
                        if (loadedTransporters.Any())
                        {
                            List<Guid> transporterdetails =
                                loadedTransporters.Where(d => d == _document.Transporter.Id).ToList();
                            if (transporterdetails.Any())
                            {
                                if (!_loadSummaryRepository.CanLoadGradeToVehicle(_document.Transporter.Id, _commodityGrade))
                                {
                                    _errorLabel.Visibility = ViewStates.Visible;
                                    HideFab();
                                    return;
                                }
                                List<FieldAquistionDetails> filterdByCommoditiesTransport =
                                    fieldAquistions.Where(
                                        d =>

                                        d.CommodityGradeId == _commodityGrade).ToList();

                                SetUpTransporterSpinner(filterdByCommoditiesTransport, parent);
                                ShowFab();
                            }
                        }
                    }
                }
                // Reached whenever the check did not stop early, so the vehicle spinner is rebuilt
                // from the chosen grade's rows even after the call above.
                SetUpTransporterSpinner(_fieldAquistionDetails, parent);
                return;
            };
            _commoditygradeSpinner.ItemSelected += _gradeSelected;
        }

        /// <summary>
        /// Rebuilds the vehicle choices and clears the current choice. The list must hold at least
        /// one row, since the first row's route is read directly. Several remaining vehicles get a
        /// placeholder, so position p picks allActiveTransPorters[p - 1]; three vehicles give four
        /// items and position 3 selects the third. A single vehicle is applied directly and its
        /// spinner disabled.
        /// </summary>
        private void SetUpTransporterSpinner(List<FieldAquistionDetails> fieldAquistions, View parent)
        {
            var firstAquisitionDetail = fieldAquistions.FirstOrDefault();
            Guid routeId = firstAquisitionDetail.RouteId;
            // Vehicles carrying a load of another harvest date, grade or route are left out of the
            // choices. The first detail supplies all three values.
            List<Guid> transPortersToexclude = _loadSummaryRepository.GetAllLoadedVehiclesToBeExCluded(
                firstAquisitionDetail.HarvestDate,
                firstAquisitionDetail.CommodityGradeId, routeId);
            // Each call filters the full list of active vehicles again; the shared list then holds
            // the remaining vehicles for the transporter position lookup.
            allActiveTransPorters = _transporterRepository.GetAllActiveTransporters(_database).Where(d => transPortersToexclude.All(g => g != d.TransporterId)).ToList();
            List<string> transPortersItems = allActiveTransPorters.Select(t => t.VehicleRegistrationNo).ToList();

            if (allActiveTransPorters.Count > 1)
            {
                transPortersItems.Insert(0, "-- Select --");
            }
            var transporterAdapter = new ArrayAdapter<string>(Activity, Resource.Layout.spinneritem, transPortersItems);
            _transporterSpinner.Adapter = transporterAdapter;
            // The new list starts unchosen, so a vehicle chosen from an earlier list is dropped.
            _document.TransporterId = Guid.Empty;
            // The handler reads allActiveTransPorters when it fires, so it indexes the list from
            // the latest rebuild; position 0 is the placeholder or, with one vehicle, the vehicle
            // already applied below.
            _transporterSpinner.ItemSelected += (sender, e) =>
            {
                if (_transporterSpinner.SelectedItemPosition == 0)
                {
                    return;
                }
                _document.TransporterId = allActiveTransPorters[e.Position - 1].TransporterId;
            };
            _transporterSpinner.Enabled = true;
            if (allActiveTransPorters.Count == 1)
            {
                _transporterSpinner.Enabled = false;
                _document.TransporterId = allActiveTransPorters[0].TransporterId;
                // When the sole remaining vehicle matches the first excluded id, an alert is
                // shown; dismissing it resets the selection, shows the dispatch message and hides
                // the button.
                if (allActiveTransPorters.FirstOrDefault().TransporterId == transPortersToexclude.FirstOrDefault())
                {
                    AlertDialog(parent, "Error", " Please deliver the vehicle contents before loading from this Route",
                        () =>
                        {
                            _transporterSpinner.SetSelection(0);
                            _errorLabel.Visibility = ViewStates.Visible;
                            _errorLabel.Text = "Dispatch the loaded commodity before attempting to load another";
                            HideFab();
                        });
                }
            }
        }

        /// <summary>
        /// Checks vehicle, then centre, then commodity and grade, stopping at the first one missing
        /// with a toast. An empty driver name becomes "Default". The commodity, driver name,
        /// loading details, document and details list are each stored in the app cache under their
        /// type before the loading home screen opens.
        /// </summary>
        protected override void OnFabClicked()
        {
            if (_document.TransporterId == Guid.Empty)
            {
                Toast.MakeText(Activity, "Please select Transporter", ToastLength.Long).Show();
                return;
            }
            if (_document.CentreId == Guid.Empty)
            {
                Toast.MakeText(Activity, "Please select Center", ToastLength.Long).Show();
                return;
            }
            if (_commodityGrade == Guid.Empty || _commodity == Guid.Empty)
            {
                ToastText("Kindly select commodity and grade first");
                return;
            }
            if (string.IsNullOrEmpty(_drivenameText.Text))
            {
                _drivenameText.Text = "Default";
            }
            if (_commodity != Guid.Empty || _commodityGrade != Guid.Empty)
            {
                var commodity = new SingleCommodity {CommoditygradeId = _commodityGrade, CommodityId = _commodity};
                App.Put(commodity, typeof (SingleCommodity));
            }
            var driver = string.IsNullOrEmpty(_drivenameText.Text) ? " " : _drivenameText.Text;
            _loadiDetails.DriverName = driver;
            App.Put(driver, typeof (string));
            App.Put(_loadiDetails, typeof (LaodingDetails));
            App.Put(_document, typeof (MobileVehicleLoadingDocument));
            // The shared details are cut down to rows matching the harvest date, centre and route,
            // because the earlier levels passed on rows of every harvest date.
            _fieldAquistionDetails = _fieldAquistionDetails.Where(d => d.HarvestDate.Date == _loadiDetails.HarvestDate.Date && d.CentreId==_document.CentreId && d.RouteId==_document.RouteId).ToList();
            App.Put(_fieldAquistionDetails, typeof (List<FieldAquistionDetails>));
            Activity.Show(typeof(LoadVehicleHomeFragment));
        }

        /// <summary>
        /// Returns true whether or not the user confirms, so the menu event is handled here;
        /// confirming clears the cache and returns to the routes screen.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            ConfirmDialog(View, "Cancel Loading!", "Are you sure you want to cancel this loading?",
                () =>
                {
                    App.ClearCache();
                    Activity.ShowRootFragment(typeof(RoutesFragment));
                });
            return true;
        }

        /// <summary>
        /// Returns true in every case as well; confirming clears the cache and shows the routes
        /// screen, as the options menu does.
        /// </summary>
        public override bool OnBackPressed()
        {
            ConfirmDialog(View, "Cancel Loading!", "Are you sure you want to cancel this loading?",
                () =>
                {
                    App.ClearCache();
                    Activity.ShowRootFragment(typeof(RoutesFragment));
                });
            return true;
        }
    }
}

/*
 * Lists field acquisitions for the user to load onto a vehicle and moves the chosen ones into the
 * AqusitionsListWrapper held in App. CreateChildViews takes the acquisition list from App and
 * numbers each item. It filters out items already in the wrapper on a background task, then builds
 * the list on the UI thread through SetupAcquisitions. The Add button widens the selection to
 * whole source documents, merges in earlier additions, rebuilds the list from what remains and
 * stores the pool back in App. The options menu toggles select-all, and Back asks before leaving.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Mobile.Common.Core;
using Garrafen.Core;
using Garrafen.Core.FieldAcquisition;
using Garrafen.Core.VehicleLoadingUnloading;
using Garrafen.Mobile.Centres;
using Garrafen.Mobile.Dispatch;
using Garrafen.Mobile.Routes;
using Mobile.Common;

namespace Garrafen.Mobile
{
    public class LoadVehicleFragment : NestedFragment<Garrafen.Core.MasterData.Entities.MobileUser>
    {
        private List<FieldAquistionDetails> _acquisitions;
        private List<FieldAquistionDetails> _displayedAquisitions;
        private MobileVehicleLoadingDocument _document;
        private IMobileFieldAcquisitionDocumentRepository _documentRepository;

        private LoadVehicleListAdapter adapter;
        private List<FieldAquistionDetails> alreadyAdded;
        private ListView aquisitionsListView;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            HideFab(true);

            _document = App.Get<MobileVehicleLoadingDocument>();
            _documentRepository = Resolve<IMobileFieldAcquisitionDocumentRepository>();

            _acquisitions = App.Get<List<FieldAquistionDetails>>();

            foreach (var acquisition in _acquisitions)
            {
                // Each item's list position becomes its container number, e.g. the third item gets
                // "2"; IndexOf returns the first equal match, so repeated entries share a number.
                acquisition.ContainerNumber = _acquisitions.IndexOf(acquisition).ToString();
                acquisition.WeighingContainerName = "Bag";
            }

            // An empty list returns here, so SetupAcquisitions never runs, the buttons stay
            // unwired and SetTitle below is skipped.
            if(!_acquisitions.Any()) return;

            Task.Factory.StartNew(() =>  //background thread to get displayed acquisitions
            {
                Android.OS.Process.SetThreadPriority(Android.OS.ThreadPriority.Background);
                try
                {
                    // Starts from a full copy, so when no wrapper is stored in App every
                    // acquisition is shown.
                    _displayedAquisitions = new List<FieldAquistionDetails>();
                    _displayedAquisitions.AddRange(_acquisitions);
                    //filter out acquisitions already added
                    AqusitionsListWrapper currentList = App.Get<AqusitionsListWrapper>();
                    alreadyAdded = new List<FieldAquistionDetails>();
                    if (currentList != null)
                    {
                        List<FieldAquistionDetails> currentAcquisitions = currentList.MobileAcquisitionTransactionWrap;
                        // Keeps the earlier additions so the Add handler can merge them into the
                        // new pool.
                        alreadyAdded.AddRange(currentList.MobileAcquisitionTransactionWrap.ToList());
                        if (currentAcquisitions != null)
                        {
                            var ids = currentAcquisitions.Select(p => p.Id).ToList();
                            // Drops any acquisition whose Id is already in the wrapper; e.g.
                            // stored Ids {5} hide the acquisition with Id 5.
                            _displayedAquisitions = _acquisitions.Where(p => !ids.Contains(p.Id)).ToList();
                        }
                        else
                        {
                            _displayedAquisitions = _acquisitions;
                        }
                    }

                }
                catch (Exception e)
                {
                    // The error is only printed; the continuation still runs with whatever
                    // _displayedAquisitions holds at that point.
                    Console.WriteLine(e);
                }
            }).ContinueWith(t => //then back on UI thread
            {
                //display the acquisitions
                SetupAcquisitions(parent,_displayedAquisitions);
            }, TaskScheduler.FromCurrentSynchronizationContext());

            // Runs at once, before the background filtering completes.
            SetTitle("Loading");
        }

        TextView TotalweightvalueText = null;
        Button CancelButton = null;
        Button AddButton = null;
        private void SetupAcquisitions(View parent, List<FieldAquistionDetails> acquisitions)
        {
            TotalweightvalueText = parent.FindViewById<TextView>(Resource.Id.totalweightvalue);
            CancelButton = parent.FindViewById<Button>(Resource.Id.btn_Cancel);
            AddButton = parent.FindViewById<Button>(Resource.Id.btnAdd);

            adapter = new LoadVehicleListAdapter(Activity);
            aquisitionsListView = parent.FindViewById<ListView>(Resource.Id.active_touch_list_view);
            adapter.Initialise(new AcquisitionDatasource(acquisitions), null);

            aquisitionsListView.Adapter = adapter;
            aquisitionsListView.SetOnScrollListener(adapter);

            // Calls AddAll with the displayed items whenever fewer containers are selected than
            // are displayed.
            if (adapter.GetSelectedContainers.Count < _displayedAquisitions.Count)
            {
                adapter.AddAll(_displayedAquisitions);
            }

            // Sums the net weight of the list passed in; the invariant culture always gives a '.'
            // decimal separator.
            TotalweightvalueText.Text = acquisitions.Sum(a => a.NetWeight).ToString(CultureInfo.InvariantCulture);

            CancelButton.Click += (sender, args) =>
            {
                OnBackPressed();
            };

            AddButton.Click += (sender, args) =>
            {
                List<FieldAquistionDetails> selectedAquisitions = this.adapter.GetSelectedContainers;

                if (!selectedAquisitions.Any())
                {
                    Toast.MakeText(this.Activity, "Nothing Selected", ToastLength.Long).Show();
                    return;
                }
                List<Guid> groupByTransactionIds = selectedAquisitions.Select(transaction =>
                       transaction.ServerFieldAcquisitionDocumentId).Distinct().ToList();

                var postTosummary = new List<FieldAquistionDetails>();

                postTosummary.AddRange(selectedAquisitions);

                // Adds every unselected acquisition that shares a source document with a selected
                // one, so a document is loaded whole; e.g. picking one of three bags from document
                // A adds all three.
                foreach (FieldAquistionDetails acquisition in acquisitions.ToList())
                {
                    foreach (Guid documentId in groupByTransactionIds.ToList())
                    {
                        if (acquisition.ServerFieldAcquisitionDocumentId == documentId &&
                            !adapter.GetSelectedContainers.Contains(acquisition) &&
                            !postTosummary.Contains(acquisition))
                        {
                            postTosummary.Add(acquisition);
                        }
                    }
                }

                //add the previously added acquisitions to the current pool
                postTosummary.AddRange(alreadyAdded.Where(e => !postTosummary.Any(i => i.Id == e.Id)));

                //Finally remove the all other collections so containers can only belong to one route
                acquisitions = acquisitions.Except(postTosummary).ToList();
                // Except removes every pooled item; what remains becomes both the displayed list
                // and the new adapter's source.
                _displayedAquisitions = acquisitions;

                // A fresh adapter replaces the old one, so the previous selection state is not
                // carried over.
                this.adapter = new LoadVehicleListAdapter(Activity);
                adapter.Initialise(new AcquisitionDatasource(acquisitions), null);
                aquisitionsListView.Adapter = adapter;

                TotalweightvalueText.Text = acquisitions.Sum(o => o.NetWeight).ToString(CultureInfo.InvariantCulture);

                // Storing the pool in App lets the next CreateChildViews hide these items.
                App.Put(new AqusitionsListWrapper(postTosummary), typeof(AqusitionsListWrapper));
                // A later Add then merges with this pool instead of the original additions.
                alreadyAdded = postTosummary;

                // Once every lot is loaded, the summary tab is selected.
                if(acquisitions.Count == 0)
                {
                    // When nothing is left to load, the summary tab is selected; this needs the
                    // parent fragment's activity to be a MainActivity.
                    var tabHost = ((MainActivity)this.ParentFragment.Activity).TabHost;
                    tabHost.SelectTab((Resources.GetString(Resource.String.title_fragment_load_vehicle)));
                }
            };
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Before the background load finishes, or with nothing displayed, the menu item does
            // nothing but is still consumed.
            if (_displayedAquisitions == null || !_displayedAquisitions.Any()) return true;
            // Acts as a toggle: with fewer containers selected than displayed it selects them all,
            // otherwise it clears the selection.
            if (adapter.GetSelectedContainers.Count < _displayedAquisitions.Count)
            {
                adapter.AddAll(_displayedAquisitions);
            }
            else
            {
                adapter.ReMoveAllSelected();
            }
            return true;
        }



        public override bool OnBackPressed()
        {
			View view = this.View;

			 // Only a confirm in the dialog shows RoutesFragment and clears the App cache; the
			 // back press is consumed whichever choice is made.
			 ConfirmDialog(view, "Cancel Dispatch!", "Would you like to cancel this dispatch?", () =>
			{
				this.Activity.ShowRootFragment(typeof(RoutesFragment));
                App.ClearCache();
                return;
			},null
			);

            return true;
        }
    }
}

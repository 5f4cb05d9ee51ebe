/*
 * Runs a purchase screen for one farmer or one cooperative, with an entry tab and a summary tab.
 * CreateChildViews picks the route, centre and party, either from NFC tag details or from the app
 * cache, and builds both child fragments; SetupTabs then shows the entry fragment and registers
 * the two tabs. The four selection fields live on the instance, so later view rebuilds and tab
 * switches reuse them. Back asks for confirmation before returning to the routes screen and
 * clearing the cache, and detaching drops the cached purchase and commodity.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;

using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData;
using Mobile.Common;
using Mobile.Common.Core;
using Garrafen.Core;
using Newtonsoft.Json;
using System.Diagnostics;
using Garrafen.Core.NFC;
using Garrafen.Core.Centre;
using Garrafen.Core.FieldAcquisition;
using Solnoto.Core.Repository.Master.CentreRepositories;

namespace Garrafen.Mobile
{
    public class AcquisitionFragment : TabbedFragment<MobileUser>
    {
        /// <summary>
        /// Both child fragments are replaced each time their tab is selected; if neither a farmer
        /// nor a cooperative is set, they keep their previous value, which is null on the first
        /// build.
        /// </summary>
        AcquisitionEntryFragment _acquisitionEntryFragment;
        AcquisitionSummaryFragment _acquisitionSummaryFragment;
        
        MobileCentre _selectedCentre;
        MobileFarmer _selectedFarmer;
        MobileRoute _selectedRoute;
        MobileCooperative _selectedCooperative;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            SetTitle(Resource.String.MenuAcquisition);
            var farmerNfcDetails = App.Get<FarmerNfcDetails>();
            // These cached objects are dropped every time the views are built, before any child
            // fragment is created.
            App.Remove<AqusitionsListWrapper>();
            App.Remove<FieldAcquisition.SingleCommodity>();

            // Details read from an NFC tag take precedence over the cached route, centre and
            // farmer, and this path never sets a cooperative. Built again on Back (the entry drops
            // the card's details when it pauses), the screen keeps the purchase it had.
            if (farmerNfcDetails != null)
            {
                _selectedRoute = farmerNfcDetails.Route;
                _selectedCentre = farmerNfcDetails.Centre;
                _selectedFarmer = farmerNfcDetails.Farmer;
            }
            else if (_selectedFarmer == null && _selectedCooperative == null)
            {
                _selectedRoute = App.Get<MobileRoute>();
                var selectedCentre = App.Get<CentreDetails>();

                // The centre is reloaded from the repository rather than taken from the cached
                // details.
                _selectedCentre = (MobileCentre)Resolve<ICentreRepository>().GetById(selectedCentre.Id, false);
                _selectedFarmer = App.Get<MobileFarmer>();
                _selectedCooperative = App.Get<MobileCooperative>();
            }

            // A farmer wins over a cooperative when both are set.
            if (_selectedFarmer != null)
                _acquisitionEntryFragment = new AcquisitionEntryFragment(_selectedRoute, _selectedCentre, _selectedFarmer);
            else if (_selectedCooperative != null)
                _acquisitionEntryFragment = new AcquisitionEntryFragment(_selectedRoute, _selectedCentre, _selectedCooperative);

            if (_selectedFarmer != null)
                _acquisitionSummaryFragment = new AcquisitionSummaryFragment(_selectedFarmer);
            else if (_selectedCooperative != null)
                _acquisitionSummaryFragment = new AcquisitionSummaryFragment(_selectedCooperative);

            // This must run after both fragments exist, because it shows the entry fragment at
            // once.
            SetupTabs();
        }

       

        public override bool OnBackPressed()
        {
            // The dialog is non-blocking, so this method returns before either button runs and the
            // value set in the handlers is never what gets returned; Back is taken here, and the
            // buttons decide whether the purchase is left.
            bool returnVal = true;
            var builder = new AlertDialog.Builder(Activity);
            // Casting both sides to int compares API levels; on Android N and later the builder is
            // created again with the dialog theme.
            if ((int)AndroidVersion >= (int)BuildVersionCodes.N)
                builder = new AlertDialog.Builder(Activity, DialogTheme);
            builder.SetTitle("confirm!");
            builder.SetMessage("Are you sure you want to cancel this transaction");
            builder.SetPositiveButton("   Yes  ", (senderAlert, args) =>
            {
                // Yes navigates to the routes screen first, then clears the whole app cache, not
                // only this purchase.
                GoBackTo(typeof (Routes.RoutesFragment));
                App.ClearCache();
                returnVal = false;
            });

            builder.SetNegativeButton("   No  ", (senderAlert, args) =>
            {
                returnVal = true;
            });

            // With cancel turned off, the dialog can only be closed through its two buttons.
            builder.SetCancelable(false);
            builder.Show();
            return returnVal;
        }

        private void SetupTabs()
        {
            var viewId = Resource.Id.AcquisitionNestedView;
            // The entry fragment is shown before any tab is added, so it is the first content the
            // user sees.
            ShowNestedFragment(viewId, _acquisitionEntryFragment);
      
            AddTab(new TabModel(Resources.GetString(Resource.String.AcquisitionEntryTab))
            {
                OnTabSelected = () =>
                {
                    // Each selection builds a new entry fragment from the saved selection, rather
                    // than showing the instance that was displayed before.
                    if (_selectedFarmer != null)
                        _acquisitionEntryFragment = new AcquisitionEntryFragment(_selectedRoute, _selectedCentre, _selectedFarmer);
                    else if (_selectedCooperative != null)
                        _acquisitionEntryFragment = new AcquisitionEntryFragment(_selectedRoute, _selectedCentre, _selectedCooperative);
                    ShowNestedFragment(viewId, _acquisitionEntryFragment);
                }
            });

            AddTab(new TabModel(Resources.GetString(Resource.String.AcquisitionSummaryTab))
            {
                OnTabSelected = () =>
                {
                    // Likewise, the summary is rebuilt for the current party on every selection.
                    if (_selectedFarmer != null)
                        _acquisitionSummaryFragment = new AcquisitionSummaryFragment(_selectedFarmer);
                    else if (_selectedCooperative != null)
                        _acquisitionSummaryFragment = new AcquisitionSummaryFragment(_selectedCooperative);

                    ShowNestedFragment(viewId, _acquisitionSummaryFragment);
                }
            });
        }

        public override void OnDetach()
        {
            // The purchase wrapper is removed here. The list wrapper is removed in
            // CreateChildViews instead, and the commodity is removed in both places.
            App.Remove<AqusitionsPurchaseWrapper>(); // clear cache
            App.Remove<FieldAcquisition.SingleCommodity>();

            base.OnDetach();
        }
    }

    public class AcquisitionInspectionFragment
    {
    }
}

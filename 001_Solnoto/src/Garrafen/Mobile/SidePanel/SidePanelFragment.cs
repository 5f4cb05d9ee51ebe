/*
 * Hosts the side panel's four tabs, which are navigation, sync, reports and settings. Each tab is
 * an icon that swaps its child fragment into SideMenu_Contents. CreateChildViews wires the icons
 * in a fixed order and then opens navigation first. The chosen icon is drawn fully opaque and the
 * others are dimmed. Each panel instance creates its four child fragments once and marks them to
 * retain their instance.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using Garrafen.Mobile.DispatchVehicle;
using Garrafen.Mobile.Routes;
using Garrafen.Mobile.VehicleUnloading;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Mobile.Common;
using Mobile.Common.Core;

namespace Garrafen.Mobile.SidePanel
{
    public class SidePanelFragment : NestedFragment<Garrafen.Core.MasterData.Entities.MobileUser>
    {

        private readonly SidePanelNavigationFragment navigationFragment = new SidePanelNavigationFragment { RetainInstance = true };
        private readonly Sync.SidePanelSyncFragment syncFragment = new Sync.SidePanelSyncFragment { RetainInstance = true };
        private readonly Settings.SidePanelSettingsFragment settingsFragment = new Settings.SidePanelSettingsFragment { RetainInstance = true };
        private readonly Reports.SidePanelReportsFragment reportsFragment = new Reports.SidePanelReportsFragment { RetainInstance = true };


        /// <summary>
        /// Filled in SetupView call order, so index 0 is the navigation icon.
        /// </summary>
        private List<ImageView> buttons;


        public override void CreateChildViews(View parent, Android.OS.Bundle bundle)
        {
            buttons = new List<ImageView>();

            SetupView(parent, Resource.Id.SidePanel_Navigation_Imageview, navigationFragment);
            SetupView(parent, Resource.Id.SidePanel_Sync_Imageview, syncFragment);
            SetupView(parent, Resource.Id.SidePanel_Reports_Imageview, reportsFragment);
            SetupView(parent, Resource.Id.SidePanel_Settings_Imageview, settingsFragment);
            // buttons[0] is the navigation icon only because navigation is set up first.
            ShowView(buttons[0], navigationFragment);

        }

        private void SetupView(View parent, int viewId, BaseFragment<Garrafen.Core.MasterData.Entities.MobileUser> fragment)
        {
            var view = parent.FindViewById<ImageView>(viewId);
            buttons.Add(view);
            // The lambda captures this icon and its fragment, so each click shows its own pairing.
            view.Click += (a, b) => ShowView(view, fragment);
        }

        private void ShowView(ImageView selected, BaseFragment<Garrafen.Core.MasterData.Entities.MobileUser> fragment)
        {
            ShowNestedFragment(Resource.Id.SideMenu_Contents, fragment);

            // Alpha 255 is fully opaque; 77 of 255 leaves the other icons at about 30 percent.
            selected.SetAlpha(255);
            buttons.ForEach(v =>
                {
                    if (v != selected) v.SetAlpha(77);
                });
        }
    }
}

/*
 * Hosts a farmers tab and a cooperatives tab inside a tabbed fragment, and places the matching
 * child fragment into the nested content view when a tab is selected. CreateChildViews fetches the
 * mobile centre details once, builds both child fragments from them and only then sets up the
 * tabs. Both fragments therefore exist before any tab callback refers to them.
 */
using Garrafen.Core.MasterData.Entities;
using Garrafen.Mobile.Centres;
using Garrafen.Mobile.Cooperavites;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using Solnoto.Core.ClientApp.CommandResults;
using Mobile.Common.Core;
using Mobile.Common.Util;
using Newtonsoft.Json;
using System;

namespace Garrafen.Mobile.FarmersCooperavites
{
    public class FarmersCooperavitesFragment : TabbedFragment<MobileUser>
    {
        private FarmerFragment farmerFragment;
        private CooperaviteFragment cooperaviteFragment;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            var mobileCentreDetails = App.Get<MobileCentre>(null);

            farmerFragment = new FarmerFragment(mobileCentreDetails);
            cooperaviteFragment = new CooperaviteFragment(mobileCentreDetails); 
            SetupTabs();
        }

        private void SetupTabs()
        {
            const int viewId = Resource.Id.nestedContent;
            // The farmer fragment is shown at once so the screen has content before the user
            // selects any tab.
            ShowNestedFragment(viewId, farmerFragment);
            
            AddTab(new TabModel(Resources.GetString(Resource.String.Farmers))
            {
                OnTabSelected = () => ShowNestedFragment(viewId, farmerFragment),
            });
            AddTab(new TabModel(Resources.GetString(Resource.String.Cooperative_s))
            {
                OnTabSelected = () => ShowNestedFragment(viewId, cooperaviteFragment),
            });

        }
    }
}

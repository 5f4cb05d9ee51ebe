/*
 * Lists the cooperatives of the current centre and lets the user pick one. The pick is stored in
 * the App store before the acquisition screen opens. CreateChildViews loads the centre from the id
 * in CentreDetails, casts each of its cooperatives to MobileCooperative, and passes the list to
 * SetupCooperatives. SetupCooperatives wires up the adapter, scroll paging and the item click.
 * OnSearch refills the same adapter, either with a name-filtered copy of the loaded list or with a
 * fresh load from the repository.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData;
using Android.OS;
using Android.Views;
using Android.Widget;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Repository;
using Solnoto.Core.Repository.Master.CentreRepositories;
using Mobile.Common;
using Mobile.Common.Core;
using Solnoto.Core.Repository.Master.CostCentreRepositories;

using Garrafen.Core.Storage;
using Garrafen.Core.Centre;
using Android.Views.InputMethods;
using static Android.Content.Context;

namespace Garrafen.Mobile.Cooperavites
{
    public class CooperaviteFragment : NestedFragment<MobileUser>, AdapterView.IOnItemClickListener
    {
        private CooperativeListAdapter adapter;
        private ListView cooperativesList;
        private ICentreRepository centreRepository;
        /// <summary>
        /// Working list of cooperatives. A non-empty search only filters it and never narrows it,
        /// so each search starts from the full loaded list.
        /// </summary>
        private List<MobileCooperative> cooperatives;
        /// <summary>
        /// Centre read from the repository in CreateChildViews. Its master-data reference drives
        /// both the first load and the reload after an empty search.
        /// </summary>
        private MobileCentre selectedCentre;
        private MobileRoute _selectedRoute;
        private MobileCentre _selectedCentre;

        public CooperaviteFragment(MobileCentre selectedCentre)
        {
            this._selectedCentre = selectedCentre;
        }

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            SetTitle(Resource.String.Cooperative_s);
            SetupSearch(Resource.String.Cooperative_s);

            centreRepository = Resolve<ICentreRepository>();
            // CentreDetails must already be in the App store. Its Id selects the centre whose
            // cooperatives are listed.
            selectedCentre = centreRepository.GetById(App.Get<CentreDetails>().Id);
            cooperatives = centreRepository.GetAllCooperativesForCentre(selectedCentre.GetMasterDataRef())
                  .Select(f => (MobileCooperative)f).ToList();

            SetupCooperatives(parent, cooperatives);
        }

        private void SetupCooperatives(View parent, List<MobileCooperative> mobileCooperatives)
        {
            adapter = new CooperativeListAdapter(Activity);
            cooperativesList = parent.FindViewById<ListView>(Resource.Id.cooperativeslistview);
            adapter.Initialise(new CooperativeDataSource(mobileCooperatives));
            cooperativesList.Adapter = adapter;
            // The adapter is also the scroll listener, so it can react to scrolling over the data
            // source pages.
            cooperativesList.SetOnScrollListener(adapter);
            cooperativesList.ItemClick+= (sender, args) =>
            {
                // args.Position indexes the adapter's current items, so after a search it picks
                // from the filtered rows.
                var cooperative = adapter.GetItem(args.Position);
                // Any farmer left in the App store is removed before the chosen cooperative is
                // stored.
                App.Remove<MobileFarmer>();
                App.Put(cooperative);
                Activity.Show<AcquisitionFragment>();
            };


        }


        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
        }

        protected override void OnSearch(string text)
        {
			
			// Text made only of whitespace counts as empty and reloads the full list from the
			// repository.
			if (string.IsNullOrEmpty(text.Trim()))
			{
				cooperatives = centreRepository.GetAllCooperativesForCentre(selectedCentre.GetMasterDataRef())
					.Select(f => (MobileCooperative) f).ToList();

                UpdateCooperativeList(cooperatives);
                cooperativesList.Adapter = adapter;
                return;
			}
			UpdateCooperativeList(cooperatives);
			// Regex.Escape makes the search text literal, so this is a case-insensitive substring
			// test on Name. For example, "ab" matches "Kabete".
			var updatecooperatives = cooperatives.Where(cooperative => Regex.IsMatch(cooperative.Name, Regex.Escape(text), RegexOptions.IgnoreCase)).ToList();
			UpdateCooperativeList(updatecooperatives);
			cooperativesList.Adapter = adapter;


		}




		/// <summary>
		/// Clear followed by AddAll replaces the adapter's contents rather than appending to them.
		/// </summary>
		protected void UpdateCooperativeList(List<MobileCooperative> updatefarmers)
        {
            adapter.Clear();
            adapter.AddAll(updatefarmers);
        }


        private void rv( object sender, AdapterView.ItemClickEventArgs args)
        {
            var cooperative = adapter.GetItem(args.Position);
            App.Remove<MobileFarmer>();
            App.Put(cooperative);
            Activity.Show<AcquisitionFragment>();
        }
    }
}

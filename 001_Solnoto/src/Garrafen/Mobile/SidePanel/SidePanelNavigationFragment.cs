/*
 * Builds the side panel's navigation list and runs the action of the tapped entry.
 * SetupNavigationList gives the list view a NavigationListAdapter and calls AddNavigationItems.
 * That method picks one of two fixed definition lists by the bypass-vehicle-loading setting and
 * may drop the plucking-date entry. It then loads the entries into the adapter with zero counts. A
 * tap closes the drawer, highlights the row and passes this fragment to the entry's action, which
 * opens a root screen, asks for a plucking date or confirms logout.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Android;
using Garrafen.Core.Routes;
using Garrafen.Mobile.Core.Settings;
using Garrafen.Mobile.DispatchVehicle;
using Garrafen.Mobile.Routes;
using Garrafen.Mobile.VehicleUnloading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Util.Prefs;
using Java.Util.Streams;
using Mobile.Common;
using Mobile.Common.Core;
using Mobile.Common.Util;
using ModernHttpClient;
using Solnoto.Core.Repository;
using Solnoto.Core.Domain.Master;
using Android.Content.PM;
using System.Linq;
using Garrafen.Mobile.Storage;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Repository.Master.SettingsRepositories;
using Solnoto.Core.Domain.Master.SettingsEntities;

namespace Garrafen.Mobile.SidePanel
{
    public class SidePanelNavigationFragment : NestedFragment<Garrafen.Core.MasterData.Entities.MobileUser>
    {
        /// <summary>
        /// This flag is static, so it is shared by every instance. AddNavigationItems sets it from
        /// the ActivateHarvestPluckingDate setting, and the plucking-date item again when it runs.
        /// </summary>
        private static bool enforceHarvestDate;

        /// <summary>
        /// Assigned in SetupNavigationList; AddNavigationItems fills the list through this field,
        /// so it must be set first.
        /// </summary>
        private NavigationListAdapter<SidePanelNavigationFragment> navigationListAdapter;


        #region Gather Data

        /// <summary>
        /// Reads EnableByPassVehicleLoading from the app settings. A missing setting or a null
        /// value counts as enabled and returns true. Otherwise the text is parsed, so "True" gives
        /// true and unparsable text such as "yes" gives false.
        /// </summary>
        private bool GetBypassVehicleLoadSetting()
        {
            var result = Resolve<AppSettingsRepository>().GetByKey(SettingsKeys.EnableByPassVehicleLoading);
            if (result?.Value == null) return true;
            var enabled = false;
            bool.TryParse(result.Value, out enabled);
            return enabled;
        }

        #endregion

        #region Fragment Methods

        /// <summary>
        /// Only the navigation list is built here; the adapter and its entries all come from
        /// SetupNavigationList.
        /// </summary>
        public override void CreateChildViews(View parent, Android.OS.Bundle bundle)
        {
            SetupNavigationList(parent);
        }

        #endregion

        #region Logout Menu Item


        protected int DialogTheme
        {
            // The platform's light alert dialog theme, used only for the dialog on Android API 24
            // and above.
            get { return Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert; }
        }

        /// <summary>
        /// Asks for confirmation before signing out; only the Yes button changes any state.
        /// </summary>
        private void Logout()
        {
            var alert = new AlertDialog.Builder(Activity);
            var androidVersionInt = (int)AndroidVersion;
            // Below API 24 the builder keeps the activity's default dialog theme.
            if (androidVersionInt >= 24)
            {
                alert = new AlertDialog.Builder(Activity, DialogTheme);
            }

            alert.SetPositiveButton("Yes", (sender, args) =>
            {
                // The session is cleared before LoginActivity starts. The current activity is
                // finished, so Back does not lead into the signed-out screens.
                App.Logout();
                Activity.StartActivity(new Intent(Activity, typeof(LoginActivity)));
                Activity.Finish();
            });

            // No has an empty handler, so the dialog just closes and the user stays signed in.
            alert.SetNegativeButton("No", (sender, args) =>
            {
            });

            alert.SetMessage("Do you want to logout?");
            alert.SetTitle("Logout");
            alert.Show();

        }

        #endregion

        #region Setup Navigation List
        private void SetupNavigationList(View parent)
        {
            var listView = parent.FindViewById<ListView>(Resource.Id.SidePanelNavigationListview);

            // The adapter is stored in navigationListAdapter before AddNavigationItems runs,
            // because that method fills it through the field.
            var adapter = navigationListAdapter = new NavigationListAdapter<SidePanelNavigationFragment>(Activity);
            listView.Adapter = adapter;
            AddNavigationItems();

            listView.ItemClick += (sender, args) =>
            {
                Activity.CloseNavigationDrawer();
                // SelectedPosition is set before InvalidateViews, so the redraw calls GetView with
                // the new value and the teal highlight moves to the tapped row.
                adapter.SelectedPosition = args.Position;
                listView.InvalidateViews();

                // The action receives this fragment, so each definition can reach its Activity and
                // call its private Logout and ShowDatePickerDialog.
                NavigationItem<SidePanelNavigationFragment> navigationItem = adapter.GetItem(args.Position);
                navigationItem.Action(this);
            };
        }

        /// <summary>
        /// Full entry set, used when bypass vehicle loading is off, with six entries. Order matters
        /// because AddNavigationItems removes the entry at Count - 2, which must be the
        /// plucking-date entry just before logout. Because this is an instance field, a removal
        /// lasts for the life of this fragment instance.
        /// </summary>
        readonly List<NavigationItemsDefiniton<SidePanelNavigationFragment>> itemDefinitonsAll =
            new List<NavigationItemsDefiniton<SidePanelNavigationFragment>>()
                {
                    new NavigationItemsDefiniton<SidePanelNavigationFragment>
                        {
                            IconId = Resource.Drawable.sidebar_icon_routes,
                            NameId = Resource.String.NavigationButton_MyRoutes,
                            Action = fragment => fragment.Activity.ShowRootFragment(typeof(RoutesFragment))
                        },
                    new NavigationItemsDefiniton<SidePanelNavigationFragment>
                        {
                            IconId = Resource.Drawable.sidebar_icon_load,
                            NameId = Resource.String.NavigationButton_UnloadingVehicles,
                            Action = fragment =>fragment.Activity.ShowRootFragment(typeof(LoadVehicleEntryFragment)),
                            CountQuery = "select count(id) from FieldAcquisitionData where FieldAcquisitionData.MobileFieldAcquisitionDocumentStatus = 0"

                        },
                    new NavigationItemsDefiniton<SidePanelNavigationFragment>
                        {
                            IconId = Resource.Drawable.sidebar_icon_load,
                            NameId = Resource.String.NavigationButton_LoadedVehicles,
                            Action = fragment =>fragment.Activity.ShowRootFragment(typeof(LoadedVehiclesListingFragment))

                        },
                    new NavigationItemsDefiniton<SidePanelNavigationFragment>
                        {
                            IconId = Resource.Drawable.sidebar_icon_unload,
                            NameId = Resource.String.NavigationButton_DispatchVehicle,
                            Action = fragment => fragment.Activity.ShowRootFragment(typeof(DispatchVehicleFragment))
                        },
                    new NavigationItemsDefiniton<SidePanelNavigationFragment>
                        {
                            IconId = Resource.Drawable.sidebar_harvesticon,
                            NameId = Resource.String.NavigationButton_PluckingDate,
                            Action = fragment =>
                            {
                                // This action reads ISettingsRepository, while AddNavigationItems
                                // reads AppSettingsRepository, and it overwrites the shared static
                                // flag on every tap.
                                var settings = fragment.Resolve<ISettingsRepository>();
                                // A missing setting or one that is not true or false reads as false.
                                bool.TryParse(settings.GetByKey(SettingsKeys.ActivateHarvestPluckingDate)?.Value, out enforceHarvestDate);
                                // When the flag is false, tapping this entry only closes the
                                // drawer and highlights its row.
                                if (enforceHarvestDate)
                                {
                                    fragment.ShowDatePickerDialog();
                                }
                            }
                        },
                         

                    new NavigationItemsDefiniton<SidePanelNavigationFragment>
                        {
                            IconId = Resource.Drawable.sidebar_icon_exit,
                            NameId = Resource.String.NavigationButton_Logout,
                            Action = fragment => fragment.Logout()
                        }
                };

        /// <summary>
        /// Entry set used when bypass vehicle loading is on. It is the full set without the
        /// unloading-vehicles entry, so it has five entries, again with plucking date second to
        /// last.
        /// </summary>
        readonly List<NavigationItemsDefiniton<SidePanelNavigationFragment>> itemDefinitonsBypass =
            new List<NavigationItemsDefiniton<SidePanelNavigationFragment>>()
                {
                    new NavigationItemsDefiniton<SidePanelNavigationFragment>
                        {
                            IconId = Resource.Drawable.sidebar_icon_routes,
                            NameId = Resource.String.NavigationButton_MyRoutes,
                            Action = fragment => fragment.Activity.ShowRootFragment(typeof(RoutesFragment))
                        },
                    new NavigationItemsDefiniton<SidePanelNavigationFragment>
                        {
                            IconId = Resource.Drawable.sidebar_icon_load,
                            NameId = Resource.String.NavigationButton_LoadedVehicles,
                            Action = fragment =>fragment.Activity.ShowRootFragment(typeof(LoadedVehiclesListingFragment))

                        },
                    new NavigationItemsDefiniton<SidePanelNavigationFragment>
                        {
                            IconId = Resource.Drawable.sidebar_icon_unload,
                            NameId = Resource.String.NavigationButton_DispatchVehicle,
                            Action = fragment => fragment.Activity.ShowRootFragment(typeof(DispatchVehicleFragment))
                        },
                    new NavigationItemsDefiniton<SidePanelNavigationFragment>
                        {
                            IconId = Resource.Drawable.sidebar_harvesticon,
                            NameId = Resource.String.NavigationButton_PluckingDate,
                            Action = fragment =>
                            {
                                var settings = fragment.Resolve<ISettingsRepository>();
                                // Same parse as in itemDefinitonsAll: a missing or unparsable
                                // value leaves the flag false, and no picker opens.
                                bool.TryParse(settings.GetByKey(SettingsKeys.ActivateHarvestPluckingDate)?.Value, out enforceHarvestDate);
                                if (enforceHarvestDate)
                                {
                                    fragment.ShowDatePickerDialog();
                                }
                            }
                        },
                    new NavigationItemsDefiniton<SidePanelNavigationFragment>
                        {
                            IconId = Resource.Drawable.sidebar_icon_exit,
                            NameId = Resource.String.NavigationButton_Logout,
                            Action = fragment => fragment.Logout()
                        }
                };
 

        /// <summary>
        /// Rebuilds the adapter's contents from one definition list. The flag read here, together
        /// with the value from GetFromSettingsFile, decides whether the plucking-date entry stays.
        /// </summary>
        private void AddNavigationItems()
        {
            var items = new List<NavigationItem<SidePanelNavigationFragment>>();
            // A missing setting or unparsable text leaves enforceHarvestDate false.
            bool.TryParse(Resolve<AppSettingsRepository>().GetByKey(SettingsKeys.ActivateHarvestPluckingDate)?.Value, out enforceHarvestDate);

            // The list choice follows EnableByPassVehicleLoading, which counts as true when unset.
            if (GetBypassVehicleLoadSetting())
            {
                var isbypass = false;
                // Text that does not parse as a boolean leaves isbypass false, which allows the
                // removal below.
                bool.TryParse(GetFromSettingsFile(), out isbypass);

                // RemoveAt(Count - 2) removes the plucking-date entry, which is second to last
                // before logout. This list starts with 5 items, so it is removed once; after that
                // the count is 4, which blocks any further removal.
                if (!isbypass && !enforceHarvestDate && itemDefinitonsBypass.Count > 4)
                {
                    itemDefinitonsBypass.RemoveAt(itemDefinitonsBypass.Count - 2);
                }
                // Every definition becomes a fresh NavigationItem with count 0, in the same order
                // as the list.
                itemDefinitonsBypass.ForEach(i => items.Add(new NavigationItem<SidePanelNavigationFragment>(i.IconId, i.NameId, i.Action, 0)));
            }
            else
            {
                var isbypass = false;
                bool.TryParse(GetFromSettingsFile(), out isbypass);

                // The full list starts with six entries, so the guard > 5 allows one removal.
                // RemoveAt(6 - 2) drops index 4, the plucking-date entry, and leaves five, which
                // blocks a second removal.
                if (!isbypass && !enforceHarvestDate && itemDefinitonsAll.Count > 5)
                {
                    itemDefinitonsAll.RemoveAt(itemDefinitonsAll.Count - 2);
                }
                itemDefinitonsAll.ForEach(i => items.Add(new NavigationItem<SidePanelNavigationFragment>(i.IconId, i.NameId, i.Action, 0)));
            }

            // Clearing first means repeated calls replace the rows instead of appending
            // duplicates.
            navigationListAdapter.Clear();
            navigationListAdapter.AddAll(items);
        }

        #endregion

        #region Harvest Plucking Date

        /// <summary>
        /// Opens a date picker set to today and stores the chosen date as the current PluckingDate.
        /// </summary>
        private void ShowDatePickerDialog()
        {
            try
            {
                var today = DateTime.Now;
                // DatePickerDialog counts months from 0, so July, month 7, is passed as 6.
                var dialog = new DatePickerDialog(Context, delegate (object sender, DatePickerDialog.DateSetEventArgs e)
                {
                    var photoDate = e.Date;
                    var date = photoDate.ToString("dd-MM-yyyy");
                    // Today or any earlier date is accepted and stored with App.Put under the
                    // PluckingDate type.
                    if (photoDate <= DateTime.Today)
                    {
                        var plucking = new PluckingDate(photoDate.Date);
                        App.Put(plucking, typeof(PluckingDate));
                    }
                    else
                    {
                        // A future date shows a toast and reopens the picker. This repeats until a
                        // date no later than today is picked or the picker is dismissed.
                        var toast = Toast.MakeText(Context, "Please Select a date before today.", ToastLength.Short);
                        toast.Show();
                        ShowDatePickerDialog();
                    }
                }, year: today.Year, monthOfYear: today.Month - 1, dayOfMonth: today.Day);
                dialog.Show();
            }
            catch (System.FormatException exception)
            {
                // Only a FormatException is caught, and only while the dialog is built and shown;
                // the date callback runs later, outside this try block.
                System.Console.WriteLine(exception.StackTrace);
            }
        }
        #endregion

    }
}

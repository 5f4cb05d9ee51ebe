/*
 * Builds the settings section of the side panel, with four fixed entries whose list position
 * selects what a click does: change password, pair printer, pair weighing scale and export the
 * database. If the string stored in App state contains "notchanged", creating the views also opens
 * the change-password dialog straight away. A confirmed new password goes to InvokeChangePassword.
 * That starts ChangePassWordTask only when the network is available. The task sends the change in
 * the background, and on success stores the hashed password locally. It then reports the result,
 * and OK opens the routes screen. The weighing-scale entry either offers a first setup or clears
 * the saved scale before a new setup. Export copies the app database file to external storage.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;
using Garrafen.Core.Login;
using Garrafen.Mobile.Login;
using Garrafen.Mobile.Core.Settings;
using Garrafen.Core.MasterData.Entities;
using Mobile.Common.Core;
using Mobile.Common.Util;
using Solnoto.Core.ClientApp.CommandResults;
using Garrafen.Mobile.Sync;
using Garrafen.Mobile.Reports;
using Garrafen.Mobile.DispatchVehicle;
using Garrafen.Mobile.Printers;
using ActionBarDrawerToggle = Android.Support.V7.App.ActionBarDrawerToggle;
using Debug = System.Diagnostics.Debug;
using Environment = Android.OS.Environment;
using FileInputStream = Java.IO.FileInputStream;
using File = Java.IO.File;
using FileOutputStream = Java.IO.FileOutputStream;


namespace Garrafen.Mobile.SidePanel.Settings
{
    public class SidePanelSettingsFragment : NestedFragment<MobileUser>
    {
        /// <summary>
        /// Assigned in SetupSettingsList; InvokeChangePassword hands it to the task, so the list
        /// setup must have run first.
        /// </summary>
        public LoginSettingsRepository _LoginSettingsRepository;

        public static int RequestEnableBt = 22457;

        /// <summary>
        /// The click handler switches on list position, so positions 0 to 3 must stay in this
        /// order: password, printer, weighing scale, export. Inserting or reordering entries
        /// changes which action a row runs.
        /// </summary>
        private readonly List<SettingsItemsDefiniton> _settingsItemsDefinitions = new List<SettingsItemsDefiniton>
            {
                new SettingsItemsDefiniton{IconId = Resource.Drawable.task, NameId = Resource.String.CMD_tab_title_change_password},
                new SettingsItemsDefiniton{IconId = Resource.Drawable.task, NameId = Resource.String.pair_printer},
                new SettingsItemsDefiniton{IconId = Resource.Drawable.task, NameId = Resource.String.pair_weighscale},
                new SettingsItemsDefiniton{IconId = Resource.Drawable.task, NameId = Resource.String.export_db}
            };

        private SettingsListAdapter _settingsListAdapter;

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            SetupSettingsList(parent);

            // Reads the string kept in App state under the string type; a null or empty value
            // skips the forced password change.
            var passwordReset = base.App.Get<string>();
            if (!string.IsNullOrEmpty(passwordReset) && passwordReset.Contains("notchanged"))
            {
                var changePasswordDialog = new ChangePasswordDialog(base.Activity, this.Resolve<ChangePasswordProcessor>(), base.User, this.Resolve<LoginSettingsRepository>());
                // The callback reads NewPassword from the dialog only after the user confirms,
                // then submits it.
                changePasswordDialog.ShowChangePasswordDialog(()=> { InvokeChangePassword(changePasswordDialog.NewPassword); }, base.Activity);
                base.Activity.CloseNavigationDrawer();
            }

        }

        private void SetupSettingsList(View parent)
        {
            _LoginSettingsRepository = this.Resolve<LoginSettingsRepository>();
            ListView listView = parent.FindViewById<ListView>(Resource.Id.vsettings);
            var adapter = _settingsListAdapter = new SettingsListAdapter(this.Activity);

            var items = new List<SettingsItem>();
            _settingsItemsDefinitions.ForEach(i => items.Add(new SettingsItem(i.IconId, i.NameId)));

            _settingsListAdapter.Clear();
            _settingsListAdapter.AddAll(items);
            listView.Adapter = adapter;
            listView.ItemClick += (sender, args) =>
                                      {
                                          adapter.SelectedPosition = args.Position;
                                          listView.InvalidateViews();
                                          int pos;
                                          pos = args.Position;
                                          // Positions outside 0 to 3 match no case, so clicking
                                          // them only updates the selection.
                                          switch (pos)
                                          {
                                              case 0:
                                                  {
                                                      var changePasswordDialog = new ChangePasswordDialog(this.Activity, this.Resolve<ChangePasswordProcessor>(), base.User, this.Resolve<LoginSettingsRepository>());
                                                      changePasswordDialog.ShowChangePasswordDialog(()=> { InvokeChangePassword(changePasswordDialog.NewPassword); }, base.Activity);
                                                      base.Activity.CloseNavigationDrawer();
                                                  }
                                                  break;
                                              case 1:
                                                  {
                                                      // Setup returns the pairing dialog; the handler
                                                      // below chains the default-printer choice to run
                                                      // once that dialog is dismissed.
                                                      Dialog printerSetup = new BluetoothPrinterSetup(this.Activity, this.Resolve<LoginSettingsRepository>()).Setup();
                                                      printerSetup.DismissEvent += (a, b) =>
                                                      {
                                                          Garrafen.Mobile.Printers.DefaultPrinterSetUp defaultPrinter = Garrafen.Mobile.Printers.DefaultPrinterSetUp.NewInstance(this.Activity, this.Resolve<LoginSettingsRepository>());
                                                          defaultPrinter.Show(this.ChildFragmentManager, "PrinterDialogFragment");
                                                      };
                                                      base.Activity.CloseNavigationDrawer();
                                                  }
                                                  break;
                                              case 2:
                                                  {
                                                      this.Activity.CloseNavigationDrawer();
                                                      var settings = this.Resolve<LoginSettingsRepository>();

                                                      // With no saved scale the user is asked whether to
                                                      // add one; otherwise the user confirms replacing the
                                                      // current one.
                                                      if (string.IsNullOrEmpty(settings.GetSettings().WeighingScale))
                                                      {
                                                          AddNewDefaultWeighScale();
                                                      }
                                                      else
                                                      {
                                                          DeleteDefaultWeighScaleAndAddNew(settings);
                                                      }
                                                  }
                                                  break;

                                              case 3:
                                                  {
                                                      this.Activity.CloseNavigationDrawer();


                                                  ExportDb();
                                                  }
                                                  break;
                                              
                                          }
                                      };
        }

        public void InvokeChangePassword(string newpassword)
        {
            var _loginRepo = this.Resolve<LoginRepository>();
            // The completion action runs when the result alert's OK is pressed and opens the
            // routes screen.
            var task = new ChangePassWordTask(base.Activity, this._LoginSettingsRepository, this.User, _loginRepo,()=> { 
                base.Activity.Show(typeof(Garrafen.Mobile.Routes.RoutesFragment));
            });
            // Without a network no request is sent and no local password changes; only an error
            // alert is shown.
            if (this.Activity.App.IsNetworkAvailable())
                task.Execute(newpassword);
            else
            {
                new AlertDialog.Builder(this.Activity, Android.Resource.Style.ThemeHoloLightDialog).SetTitle("Error").SetMessage("No Network Avaialble").SetNeutralButton("OK", (sender, args) => { }
                                                                                                                          ).Show();
            }
        }

        void AddNewDefaultWeighScale()
        {
            var dialog = new AlertDialog.Builder(this.Activity, Android.Resource.Style.ThemeHoloLightDialog);
            dialog.SetTitle("Confirm");
            dialog.SetMessage(Resource.String.couldnt_find_default_weighingscale);
            // Yes opens the weighing scale setup as a child dialog fragment; No just closes the
            // alert.
            dialog.SetPositiveButton(Resource.String.yentext, delegate (object senderAlert, DialogClickEventArgs args1)
            {
                WeighingScale.WeighingScaleSetup weighingScaleSetup = Garrafen.Mobile.WeighingScale.WeighingScaleSetup.NewInstance(this.Activity, this.Resolve<LoginSettingsRepository>());
                weighingScaleSetup.Show(ChildFragmentManager, "WeighingScaleDialogFragment");
            });

            dialog.SetNegativeButton(Resource.String.notext, delegate (object senderAlert, DialogClickEventArgs args1)
            {
                return;
            });
            Dialog diag = dialog.Create();
            diag.Show();
        }

        void DeleteDefaultWeighScaleAndAddNew(LoginSettingsRepository loginSettingsRepository)
        {
            var dialog = new AlertDialog.Builder(this.Activity, Android.Resource.Style.ThemeHoloLightDialog);
            dialog.SetTitle("Confirm");
            // The current scale name is put into the localized message through string.Format.
            dialog.SetMessage(string.Format(Resources.GetString(Resource.String.available_weighingscale), loginSettingsRepository.GetSettings().WeighingScale));
            dialog.SetPositiveButton(Resource.String.yentext, delegate (object senderAlert, DialogClickEventArgs args1)
            {
                var loginSettings = loginSettingsRepository.GetSettings();
                // The old scale is removed and saved before the setup dialog opens, not after a
                // new scale is chosen.
                loginSettings.WeighingScale = null;
                loginSettingsRepository.Save(loginSettings);

                WeighingScale.WeighingScaleSetup weighingScaleSetup = WeighingScale.WeighingScaleSetup.NewInstance(Activity, Resolve<LoginSettingsRepository>());
                weighingScaleSetup.Show(ChildFragmentManager, "WeighingScaleDialogFragment");
            });

            dialog.SetNegativeButton(Resource.String.notext, delegate (object senderAlert, DialogClickEventArgs args1)
            {
                return;
            });
            Dialog diag = dialog.Create();
            diag.Show();
        }

        public override bool OnBackPressed()
        {
            // Returns true whatever the base call returns, so the back press always counts as
            // handled here.
            base.OnBackPressed();
            return true;
        }

        void ExportDb()
        {
            var rr = base.Resolve<Garrafen.Core.Storage.Database>().DatabasePath;
            // GetDatabasePath maps the database name to its file path in the app's database
            // directory.
            var db = this.Activity.GetDatabasePath(rr);

            File sd = Environment.ExternalStorageDirectory;
            // A fixed file name, so each export overwrites the previous copy in the external
            // storage root.
            string destFileName = @"Garrafen_xam.db";

            File dest = new File(sd, destFileName);
            try
            {
                CopyFile(db, dest);
            }
            catch (Java.IO.IOException e)
            {
                Log.Error("failed", e.Message, e);
            }
        }

        private void CopyFile(File src, File dst)
        {
            var srcc = new FileInputStream(src).Channel;
            var dstt = new FileOutputStream(dst).Channel;
            try
            {
                // Copies the whole file in one transfer, from byte 0 to the source channel's size.
                srcc.TransferTo(0, srcc.Size(), dstt);
            }
            finally
            {
                if (srcc != null)
                    srcc.Close();
                if (dstt != null)
                    dstt.Close();
            }
        }
    }

    /// <summary>
    /// Runs the password change as an AsyncTask. OnPreExecute shows a progress dialog on the UI
    /// thread, and DoInBackground calls the processor off that thread. OnPostExecute hides the
    /// progress dialog and shows the outcome. The constructor creates its own
    /// ChangePasswordProcessor instead of using the container.
    /// </summary>
    internal class ChangePassWordTask : AsyncTask
    {
        private readonly ChangePasswordProcessor _changePasswordProcessor;
        private readonly Context _context;
        private readonly LoginSettingsRepository _loginSettingsRepository;
        private readonly MobileUser _user;
        private readonly LoginRepository _userRepository;
        private readonly System.Action completeAction;
        private ProgressDialog _progressDialog;

        public ChangePassWordTask(Context context, LoginSettingsRepository repository, MobileUser user, LoginRepository userRepository,System.Action action)
        {
            this._context = context;
            this._changePasswordProcessor = new ChangePasswordProcessor();
            this._loginSettingsRepository = repository;
            this._user = user;
            this._userRepository = userRepository;
            this.completeAction = action;
        }

        protected override void OnPreExecute()
        {
            base.OnPreExecute();
            _progressDialog = ProgressDialog.Show(_context, "Submitting request", "Please wait...");
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            // The first argument is the new password given to Execute by InvokeChangePassword.
            string password = (string)@params[0];
            var r = _changePasswordProcessor.Process(this._user, password, this._loginSettingsRepository);
            // The local user record changes only when the processor reports success; on failure
            // the stored password is left as it was.
            if (r.Value.Success)
            {
                UpDateLocalPassword(password);
                // The bool is boxed into a Java object here and cast back to bool in
                // OnPostExecute.
                return true;
            }

            return false;
        }

        void UpDateLocalPassword(string newpassword)
        {
            // The password is stored hashed with LoginWorkflow.Hash, and PassChange is set to 1
            // before the user is saved.
            _user.Password = LoginWorkflow.Hash(newpassword);
            _user.PassChange = 1;
            _userRepository.SaveUser(_user);
        }

        protected override void OnPostExecute(Java.Lang.Object result)
        {
            base.OnPostExecute(result);
            _progressDialog.Hide();
            var alertBuilderMessage = @"Change Password Failed";
            // The message defaults to failure and is replaced only when the background step
            // returned true.
            if ((bool)result)
            {
                alertBuilderMessage = string.Format("PasswordChanged Successfully for {0}", this._user.Username);
            }

            new AlertDialog.Builder(_context,Android.Resource.Style.ThemeHoloLightDialog).SetTitle("Action Result").SetNeutralButton("OK",
                                                                                                                     (sender,
                                                                                                                      args) =>
                                                                                                                     {
                                                                                                                         // OK runs the completion action whether the change
                                                                                                                         // succeeded or failed.
                                                                                                                         completeAction.Invoke();
                                                                                                                     }).SetMessage(alertBuilderMessage).Show();
        }
    }
}

/*
 * Runs the app's launch and login screen, judged from what it does. On creation it resolves the
 * login workflow and database, shows a crash report if an uncaught-exception log row exists, hides
 * the logo unless the bundled AppConfig.xml flag reads true, and seeds default login settings when
 * none are stored. Login sends the entered credentials to the workflow. A known user goes straight
 * to MainActivity; a new user registers this activity for master-data sync events, whose OnEvent
 * handlers animate the button's progress layer and open MainActivity when sync completes. The
 * login button, its original text and its progress drawable are shared state that SetupLoginButton
 * captures and ResetLoginButton restores.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database.Sqlite;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Database;
using Android.Views;
using Java.IO;
using Java.Interop;
using Java.Nio.Channels;
using Garrafen.Core.Error;
using Garrafen.Core.Login;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Core.Sync;
using Garrafen.Mobile.Error;
using Garrafen.Mobile.Login;
using Garrafen.Mobile.Sync;
using Solnoto.Core.Repository.Master.UserRepositories;
using Mobile.Common;
using Mobile.Common.Core;
using Mobile.Common.Storage;
using Mobile.Common.Util;
using StructureMap.Pipeline;
using HockeyApp.Android;
using File = Java.IO.File;
using IOException = Java.IO.IOException;

namespace Garrafen.Mobile
{
    /// <summary>
    /// Because screen size and orientation changes are declared as handled here, rotating the
    /// device does not recreate the activity, so Created does not run again.
    /// </summary>
    [Activity(Label = "Garrafen",  MainLauncher = true,  Theme = "@style/Theme.AppCompat.Light.NoActionBar.FullScreen",  ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, LaunchMode = Android.Content.PM.LaunchMode.SingleInstance)]
    public class LoginActivity : BaseActivity<MobileUser>
    {
        /// <summary>
        /// Android drawable levels run from 0 to 10000, so this level shows the clipped progress
        /// layer in full.
        /// </summary>
        const int ProgressLimit = 10000;

        private Button loginButton;
        private Button importdb;
        private Database database;
        private LoginWorkflow loginWorkFlow;
        private string loginButtonText;
        /// <summary>
        /// Second layer of the login button's background; its level sets how much of the button is
        /// filled during sync.
        /// </summary>
        private ClipDrawable progress;
        private LoginSettingsRepository _loginSettingsRepository;
        ImageView LogoImg;
        private static int FILE_SELECT_CODE;

        /// <summary>
        /// SetupLoginButton runs first so the button and progress fields exist before any reset or
        /// sync event uses them.
        /// </summary>
        public override void Created(Bundle bundle)
        {
            loginWorkFlow = Resolve<LoginWorkflow>();
            SetupLoginButton();
            database = Resolve<IDatabase>() as Database;

            var uncaughtError = this.database.Table<UncaughtExceptionLogEntry>().FirstOrDefault();
            if (uncaughtError != null)
            {
                ShowCrashReport(uncaughtError);
            }

            LogoImg = FindViewById<ImageView>(Resource.Id.logo);

            bool val;
            // TryParse accepts only "true" or "false" in any letter case; any other text leaves
            // val false and hides the logo.
            Boolean.TryParse(GetFromFile(), out val);

            if (val==false)
                LogoImg.Visibility = ViewStates.Gone;


            EditText UserName = FindViewById<EditText>(Resource.Id.username_field);
            EditText Password = FindViewById<EditText>(Resource.Id.password_field);

            UserName.Text = "";
            Password.Text = "";

            importdb = FindViewById<Button>(Resource.Id.importBtn);
            importdb.Visibility=ViewStates.Gone;
            _loginSettingsRepository = Resolve<LoginSettingsRepository>();
            var settings = _loginSettingsRepository.GetSettings();
            // The import handler is attached even though the button was just hidden.
            importdb.Click += (a, b) =>
            {
                ImportDb();
            };

            // Defaults are written only when the repository returns null, so settings the user
            // saved are never overwritten here.
            if (settings == null)
                LoadDefaultSettings();
        }

        /// <summary>
        /// The database is copied before the dialog opens, so the copy still holds the crash log;
        /// the log rows are deleted only when the dialog raises OnClose.
        /// </summary>
        void ShowCrashReport(UncaughtExceptionLogEntry uncaughtError)
        {
            this.ExportDb();

            var dialog = new CrashReportDialog(this);
            dialog.OnClose += () => Resolve<IDatabase>().DeleteAll(typeof(UncaughtExceptionLogEntry));
            dialog.Show(uncaughtError);
        }

        /// <summary>
        /// The casts require the button background to be a LayerDrawable whose layer at index 1 is
        /// a ClipDrawable; any other layout makes them throw.
        /// </summary>
        private void SetupLoginButton()
        {
            loginButton = FindViewById<Button>(Resource.Id.login_button);
            loginButtonText = loginButton.Text;

            var layerDrawable = (LayerDrawable)loginButton.Background;
            progress = (ClipDrawable)layerDrawable.GetDrawable(1);
        }

        /// <summary>
        /// Export exposes this method to Java under the name "Login", so the layout can bind it as
        /// the button's click handler.
        /// </summary>
        [Export("Login")]
        public async void Login(View button)
        {
            // The button stays disabled until ResetLoginButton runs, either through
            // ShowErrorDialog or after a successful login.
            loginButton.Enabled = false;
            string username = FindViewById<EditText>(Resource.Id.username_field).Text;
            string password = FindViewById<EditText>(Resource.Id.password_field).Text;

            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                ShowErrorDialog("You must enter a username and password",null);
                return;                
            }

            loginButton.Text = "Logging In..";

            var result = await loginWorkFlow.Login(username.Trim(), password.Trim());
            // Only ProcessLoginResult is inside the try; an exception from the awaited workflow
            // call is not caught here.
            try
            {
                ProcessLoginResult(result);
            }
            catch (Exception ex)
            {
                ShowErrorDialog("Error! Please check your credentials again ", null);
            }

        }

        /// <summary>
        /// Overwrites Garrafen_xam.db in the app's private files directory with the live database;
        /// an IOException is only logged.
        /// </summary>
        private void ExportDb()
        {
            var dbname = Resolve<Database>().DatabasePath;
            File currentDB = GetDatabasePath(dbname);


            File sd = FilesDir;
            string backupDBPath = "Garrafen_xam.db";
            File backupDB = new File(sd, backupDBPath);
            try
            {
                CopyFile(currentDB, backupDB);

            }
            catch (IOException ex)
            {
                Log.Error("failed", ex.Message, ex);
            }



        }

        private void CopyFile(File src, File dst)
        {
            var inChannel = new Java.IO.FileInputStream(src).Channel;
            var outChannel = new Java.IO.FileOutputStream(dst).Channel;
            try
            {
                // Copies from position 0 for the full input size; both channels are closed in
                // finally even if the transfer throws.
                inChannel.TransferTo(0, inChannel.Size(), outChannel);
            }
            finally
            {
                if (inChannel != null)
                    inChannel.Close();
                if (outChannel != null)
                    outChannel.Close();
                
            }
        }

        /// <summary>
        /// Replaces the live database with db/Garrafen_xam.db from the external storage root, then
        /// signs in the fixed user "sampleuser" without a password. If storage is not writable,
        /// nothing happens and no message is shown. Any exception is printed and shown in a toast.
        /// </summary>
        private void ImportDb()
        {
            try
         
            {
		        File sd = Android.OS.Environment.ExternalStorageDirectory;
                File data = Android.OS.Environment.DataDirectory;

                if (sd.CanWrite())
                {
                    var dbname = Resolve<Database>().DatabasePath;
                    File currentDB = GetDatabasePath(dbname);


                    string backupDBPath = "db/Garrafen_xam.db";
                    File backupDB = new File(sd, backupDBPath);
                    var b = backupDB.IsFile;
                    var name = Resolve<Database>().DatabasePath;
                    File currentdb = new File(sd, name);
                    var a = currentdb.IsFile;
                    var inChannel = new Java.IO.FileInputStream(backupDB).Channel;
                    var outChannel = new Java.IO.FileOutputStream(currentDB).Channel;

                    outChannel.TransferFrom(inChannel, 0, inChannel.Size());

                    inChannel.Close();
                    outChannel.Close();


                    //Log the user in automatically
                    var user = Garrafen.Core.MasterData.Repositories.RepositoryExtensions.GetMobileUser(Resolve<IUserRepository>(), Resolve<Database>(), "sampleuser");
                    // Registering before App.User is set lets this activity receive the events
                    // raised by UpdateAfterImport.
                    App.Register(this);
                    App.User = user;
                    App.UpdateAfterImport(user);

                    StartActivity(typeof(MainActivity));

                    Toast.MakeText(this, "Import Successful! User:" + user.Username, ToastLength.Long).Show();
                }
         

            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex);
                Toast.MakeText(this, "Import Failed! \n" + ex.Message, ToastLength.Long).Show();
            }


 



        }

       
        /// <summary>
        /// A new user is registered for sync events and then left on this screen with the button
        /// still disabled; the SyncCompletedEvent handler later opens MainActivity. A returning
        /// user's button is reset before leaving, so it is usable on return.
        /// </summary>
        private void ProcessLoginResult(Result<MobileUser> result)
        {
            if (result.WasSuccessful())
            {
                var mobileUser = result.Value;
                if (mobileUser.IsNewUser)
                {
                    App.Register(this);
                    App.InitialiseFor(mobileUser);
                    return;
                }

                App.InitialiseFor(mobileUser);
                ResetLoginButton();
                StartActivity(typeof(MainActivity));
            }
            else
            {
                ShowErrorDialog(result.Message, result.Exception);
            }
        }

        /// <summary>
        /// Reads the first /config element of AppConfig.xml and stores its ServerUrl,
        /// PaymentGatewayUrl and PaymentGatewaySubscriberId; printer and scale fields start empty.
        /// If one of those child elements is missing, the indexer returns null and reading
        /// InnerText throws.
        /// </summary>
        private void LoadDefaultSettings()
        {
            var line = "";
            using (StreamReader sr = new StreamReader(Assets.Open("AppConfig.xml")))
            {
                line = sr.ReadToEnd();
            }

            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(line);

            var config = xmlDoc.SelectNodes("/config")
                .Item(0);
            var serverUrl = config["ServerUrl"].InnerText;
            var paymentGatewayUrl = config["PaymentGatewayUrl"].InnerText;
            var paymentGatewaySubscriberId = config["PaymentGatewaySubscriberId"].InnerText;

            var settings = new LoginSettings()
            {
                ServerUrl = serverUrl,
                PaymentGatewayUrl = paymentGatewayUrl,
                PaymentGatewaySubscriberId = paymentGatewaySubscriberId,
                BluetoothPrinter = "",
                PrinterType = PrinterType.NotSet,
                WeighingScale = ""
            };

            _loginSettingsRepository.Save(settings);
        }

        [Export("Settings")]
        public void Settings(View button)
        {
            StartActivity(typeof(LoginSettingsActivity));
            // The fade animations apply to the StartActivity call just before this line.
            OverridePendingTransition(Resource.Animation.Activityfade_in, Resource.Animation.Activityfade_out);
        }

        /// <summary>
        /// If the app is already initialised when this screen resumes, it registers the crash
        /// manager and goes straight to MainActivity instead of asking for a login.
        /// </summary>
        protected override void Resumed()
        {
            if (App.Initialised())
            {
                CrashManager.Register(this);
                StartActivity(typeof(MainActivity));
            }
        }

        void ShowErrorDialog(string message, Exception exception)
        {
            // Resetting first re-enables the button so the user can retry after closing the
            // dialog.
            ResetLoginButton();
            var alertDialog = new ErrorAlertBuilder(this).Build(message, exception, Resource.Style.AlertDialogTheme);
            alertDialog.Show();
        }

        public void OnEvent(SyncUpdateEvent<MasterDataUpdate> update)
        {
            // Sync events may arrive off the UI thread, and views can only be changed on the UI
            // thread.
            RunOnUiThread(() =>
                              {
                                  // PercentDone is treated as a fraction from 0 to 1. For example,
                                  // 0.25 gives level 2500, which shows a quarter of the bar.
                                  var progressVal = update.PercentDone * 10000d;
                                  progress.SetLevel(Convert.ToInt32(progressVal));
                                  loginButton.Text = update.Message;
                              });
        }

        public void OnEvent(SyncPausedEvent<MasterDataUpdate> paused)
        {
            // Only the button text changes; the progress level keeps its last value.
            RunOnUiThread(() => { loginButton.Text = paused.Message; });
        }

        public void OnEvent(SyncFailedEvent<MasterDataUpdate> failure)
        {
           RunOnUiThread(() =>
                             {
                                 ResetLoginButton();
                                 ShowErrorDialog(failure.Message, failure.Exception);
                             });
        }

        public void OnEvent(SyncCompletedEvent<MasterDataUpdate> completed)
        {
            RunOnUiThread(() =>
                              {
                                  // After the full level is shown, ResetLoginButton at once sets
                                  // it back to 0 and restores the original text. Unregistering
                                  // stops further sync events from reaching this activity before
                                  // MainActivity starts.
                                  progress.SetLevel(ProgressLimit);
                                  loginButton.Text = "Sync Complete";
                                  ResetLoginButton();
                                  App.Unregister(this);
                                  StartActivity(typeof (MainActivity));
                              });
        }

        /// <summary>
        /// Restores the text captured in SetupLoginButton and empties the progress layer.
        /// </summary>
        private void ResetLoginButton()
        {
            loginButton.Enabled = true;
            loginButton.Text = loginButtonText;
            progress.SetLevel(0);
        }

        /// <summary>
        /// Returns the text of the is_briteza element under /config in AppConfig.xml. It reads
        /// through App.Assets, while LoadDefaultSettings reads the same file through the activity's
        /// Assets.
        /// </summary>
        private string GetFromFile()
        {
            var line = "";
            using (StreamReader sr = new StreamReader(App.Assets.Open("AppConfig.xml")))
            {
                line = sr.ReadToEnd();
            }

            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(line);

            var config = xmlDoc.SelectNodes("/config")
                                .Item(0);

            var briteza = config["is_briteza"].InnerText;
            
            return briteza;
        }

    }
}

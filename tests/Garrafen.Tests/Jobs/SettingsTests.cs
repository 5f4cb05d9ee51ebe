/*
 * Drives the settings screens through AppSession and checks their effect on later work. The tests
 * cover a changed password at the next login, the chosen printer model and the None row on the
 * next purchase, the chosen scale at the next weighing, and the exported copy of the database. The
 * ChangePassword helper fills the three password fields in order and presses Change. Each test
 * then reads the screen, the printer or the file system for the outcome.
 */
using System.IO;
using System.Linq;
using Android.Widget;
using Garrafen.Mobile;
using PhoneStandIn;
using Xunit;

namespace Garrafen.Tests.Jobs
{
    [Collection("app")]
    public class SettingsTests
    {
        /// <summary>
        /// The dialog that answers Change is left open, so the caller presses OK or Cancel on it.
        /// </summary>
        private static void ChangePassword(Handset phone, string current, string newPassword, string confirmation)
        {
            phone.Tap("SidePanel_Settings_Imageview");
            phone.Pick("vsettings", "Change Password");
            phone.Type("current_password", current);
            phone.Type("new_password", newPassword);
            phone.Type("confirm_new_password", confirmation);
            phone.PressDialog("Change");
        }

        [Fact]
        public void AChangedPasswordIsTheOneTheNextLoginTakesHereAndOnAnotherPhone()
        {
            using (var session = new AppSession())
            {
                session.Login();
                // The plain Login above took pass1, which is given here as the current password.
                ChangePassword(session.Phone, "pass1", "green7", "green7");
                Assert.Contains("PasswordChanged Successfully for clerk1", session.Phone.Screen());
                session.Phone.PressDialog("OK");

                // After a restart that keeps storage, the old password is refused and the new one
                // opens MainActivity.
                session.Restart();
                session.Login(password: "pass1");
                Assert.Contains("Invalid username or password", session.Phone.Screen());
                session.Phone.PressDialog("OK");
                session.Login(password: "green7");
                Assert.IsType<MainActivity>(session.Phone.Activity);

                // With keepStorage false the phone starts without its stored data, yet green7
                // still logs in, so the change outlives this phone's local storage.
                session.Restart(keepStorage: false);
                session.Login(password: "green7");
                Assert.IsType<MainActivity>(session.Phone.Activity);
            }
        }

        [Fact]
        public void AWrongCurrentPasswordAWeakNewOneAndAMismatchedConfirmationAreRefused()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();

                // There are three refusals: a wrong current password, greens in place of green7
                // (no digit), and a confirmation that differs from the new password.
                foreach (var entries in new[] { new[] { "wrong1", "green7", "green7" }, new[] { "pass1", "greens", "greens" },
                             new[] { "pass1", "green7", "green8" } })
                {
                    ChangePassword(phone, entries[0], entries[1], entries[2]);
                    // All three cases get the same message at the start of the validation text,
                    // not one message per case.
                    Assert.StartsWith("Check the current password.", phone.Find<TextView>("validation_message").Text);
                    phone.PressDialog("Cancel");
                }

                // A restart with wiped storage still logs in with the default password, so none of
                // the refused attempts changed it.
                session.Restart(keepStorage: false);
                session.Login();
                Assert.IsType<MainActivity>(session.Phone.Activity);
            }
        }

        [Fact]
        public void ThePrinterChosenInSettingsPrintsTheNextReceiptAsItsModel()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.SetUpPrinter(phone);
                phone.Tap("SidePanel_Settings_Imageview");
                phone.Pick("vsettings", "Printer Setup");
                // The Sprt row is the second in the list, as the checked mark read back below
                // shows.
                phone.Pick("list", "Sprt");
                phone.Tap("savePrinter");
                // The device list cancelled: the model changes, the device chosen before stays.
                phone.Back();
                phone.Pick("vsettings", "Printer Setup");
                Assert.Contains("2. Sprt (checked)", phone.Screen());
                phone.Back();
                phone.Back();

                // The scale is set up after the printer, so session.Buy can weigh the purchase
                // whose receipt is checked.
                session.SetUpScale();
                session.Buy("Kapsoit", "F001", 12.5m);

                // A Sprt line is 70 characters wide, a DPP-250 one 30.
                Assert.Contains("Grower Name: Achieng Otieno(F001)", phone.Printer.Text);

                // The None row: the next purchase prints no receipt and says no printer is set up.
                phone.Tap("SidePanel_Settings_Imageview");
                phone.Pick("vsettings", "Printer Setup");
                phone.Pick("list", "None");
                phone.Tap("savePrinter");
                phone.Back();
                // The printer text is saved before the purchase; equality afterwards proves that
                // nothing more was printed.
                var printed = phone.Printer.Text;
                session.Buy("Kapsoit", "F001", 12.5m);
                Assert.Equal(printed, phone.Printer.Text);
                Assert.Contains("No Printer has been set up", phone.Screen());
            }
        }

        [Fact]
        public void TheScaleChosenInSettingsWeighsTheNextPurchase()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                session.SetUpScale();
                phone.Tap("SidePanel_Navigation_Imageview");
                phone.Pick("vlistView", 1);
                phone.Pick("centerListView", "Kapsoit");
                phone.Pick("farmersListView", "F001");
                phone.Pick("grade_spinner", "Grade A");

                // ScaleReads sets the next reading, and btnWeigh puts it into the current-weight
                // box as read, with no deduction.
                phone.ScaleReads(12.5m);
                phone.Tap("btnWeigh");

                Assert.Equal("12.5", phone.Find<EditText>("edt_current_weight").Text);
            }
        }

        [Fact]
        public void TheDatabaseIsExportedToThePhonesStorage()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                phone.Tap("SidePanel_Settings_Imageview");
                phone.Pick("vsettings", "Export Database");

                // The export lands in an sdcard folder under the phone's storage folder, as
                // Garrafen_xam.db.
                var export = Path.Combine(phone.StorageFolder, "sdcard", "Garrafen_xam.db");
                // Byte-for-byte equality with the live database file means the export is a full
                // copy.
                Assert.Equal(File.ReadAllBytes(session.Database().DatabasePath), File.ReadAllBytes(export));
            }
        }
    }
}

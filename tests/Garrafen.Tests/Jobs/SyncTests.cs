/*
 * Covers both directions of sync. A farmer posted to the server's farmeradd service must show on
 * the centre's farmer list after a master data sync. A farmer added on the handheld must come back
 * in the next master data download, with name and birth date stored in the MobileFarmer table. The
 * last test uploads a purchase and signs in again to read the month-to-date figure. It then wipes
 * storage, signs in as a second clerk and checks that the first clerk's upload counts once
 * alongside the new purchase. MonthToDateOfAchieng is the report path the last test reads twice.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Mobile.Envelopes;
using PhoneStandIn;
using Xunit;

namespace Garrafen.Tests.Jobs
{
    [Collection("app")]
    public class SyncTests
    {
        /// <summary>
        /// A farmer the back office adds at Kapsoit, as AddFarmerProcessor sends one.
        /// </summary>
        private const string NewFarmer = @"{""Id"":""40000000-0000-0000-0000-0000000000f9"",""Code"":""F009"",
            ""PersonalDetails"":{""FirstName"":""Chebet"",""Surname"":""Ruto""},
            ""BuyingCentres"":[{""Id"":""41000000-0000-0000-0000-0000000000f9"",
                ""Centre"":{""Id"":""30000000-0000-0000-0000-000000000001"",""Name"":""Kapsoit Centre""},
                ""Farmer"":{""Id"":""40000000-0000-0000-0000-0000000000f9"",""Name"":""Chebet Ruto""}}]}";

        [Fact]
        public void MasterDataSyncedFromTheSyncTabReachesTheScreens()
        {
            using (var session = new AppSession())
            using (var http = new HttpClient())
            {
                var phone = session.Phone;
                session.Login();
                // The farmer goes straight to the server's farmeradd service over HTTP, bypassing
                // the phone, as the back office would send it.
                var added = http.Send(new HttpRequestMessage(HttpMethod.Post, session.ServerUrl + "distributorservices/farmeradd")
                    { Content = new StringContent(NewFarmer, Encoding.UTF8, "application/json") });
                // The reply body is read as text and only checked for a true Success flag.
                Assert.Contains("\"Success\":true", new StreamReader(added.Content.ReadAsStream()).ReadToEnd());

                phone.Tap("SidePanel_Sync_Imageview");
                phone.Tap("inbound_masterdata_sync/sync_now_button");
                // The screen text shows label values in quotes, so the quotes in the expected text
                // are part of the match.
                Assert.Contains("\"Sync Complete\"", phone.Screen());
                phone.Tap("SidePanel_Navigation_Imageview");
                phone.Pick("vlistView", 1);
                phone.Pick("centerListView", "Kapsoit");

                // The farmer list entry joins full name and code with a bar.
                Assert.Contains("Chebet Ruto | F009", phone.Screen());
            }
        }

        [Fact]
        public void AFarmerAddedAtTheHandheldComesWithTheNextMasterDataDownload()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                phone.ChooseMenu("Add Farmer");
                phone.Type("firstnameEt", "Chebet");
                phone.Type("codeEt", "F010");
                phone.Type("phoneEt", "0722000010");
                phone.Tap("fabbutton");
                // Submitting without a surname leaves the form open. The screen dump shows the
                // field, its empty value, its hint and the Required Field error.
                Assert.Contains("#sirnameEt: \"\" (hint: Surname) (error: Required Field)", phone.Screen());
                phone.Type("sirnameEt", "Ruto");
                phone.Tap("dobButton");
                // A birth date five years before today is refused with a toast and does not save
                // the farmer.
                phone.PickDate(DateTime.Today.AddYears(-5));
                phone.PressDialog("positive");
                Assert.Equal("Oops! Invalid date!", phone.Toasts.Last());
                phone.Tap("dobButton");
                phone.PickDate(new DateTime(1990, 3, 4));
                phone.PressDialog("positive");
                // With surname and a valid birth date filled in, the same submit now succeeds.
                phone.Tap("fabbutton");
                Assert.Contains("Farmer Added successfully", phone.Screen());
                phone.PressDialog("OK");

                phone.Tap("SidePanel_Sync_Imageview");
                phone.Tap("inbound_masterdata_sync/sync_now_button");
                Assert.Contains("\"Sync Complete\"", phone.Screen());
                // The farmer must exist exactly once in the local table after the download,
                // matched by the code typed on the form.
                var farmer = session.Database().Table<MobileFarmer>().Single(f => f.Code == "F010");
                // FullName joins the first name and surname typed on separate fields.
                Assert.Equal("Chebet Ruto", farmer.FullName);
                Assert.Equal(new DateTime(1990, 3, 4), farmer.PersonalDetailsDateOfBirth);
            }
        }

        /// <summary>
        /// Goes from the side panel through Purchases Report to Achieng Otieno at Kapsoit Centre.
        /// It picks entry 1 of the report list and returns the whole screen text for the caller to
        /// search.
        /// </summary>
        private static string MonthToDateOfAchieng(Handset phone)
        {
            phone.Tap("SidePanel_Reports_Imageview");
            phone.Pick("vnavigation", "Purchases Report");
            phone.Tap("Kapsoit Centre");
            phone.Tap("Achieng Otieno");
            phone.Pick("reports_listview", 1);
            return phone.Screen();
        }

        [Fact]
        public void PurchasesUploadedFromTheSyncTabCountOnceHereAndInAnotherClerksMonthToDate()
        {
            using (var session = new AppSession())
            {
                session.Login();
                session.SetUpScale();
                session.Buy("Kapsoit", "F001", 11.5m);
                session.Phone.Tap("SidePanel_Sync_Imageview");
                session.Phone.Tap("outbound_transactions_sync/sync_now_button");
                // An empty envelope table after the outbound sync means the queued purchase was
                // sent and removed locally.
                Assert.Empty(session.Database().Table<MobileCommandEnvelope>());

                // Signed in again on this phone: the back end leaves out this clerk's own uploads.
                session.Restart();
                session.Login();
                // 10.0 is the 11.5 kg weighing less 1.5 kg, counted once, though it was both
                // bought and uploaded on this phone.
                Assert.Contains("Month to Date (Kg):  10.0 ", MonthToDateOfAchieng(session.Phone));

                // Restarting with keepStorage false before the second clerk signs in, so clerk1's
                // figure can only come from the server.
                session.Restart(keepStorage: false);
                session.Login("clerk2", "pass2");
                session.SetUpScale();
                session.Buy("Kapsoit", "F001", 5m);

                // 11.5 - 1.5 kg uploaded by clerk1, 5 - 1.5 kg bought here by clerk2.
                Assert.Contains("Month to Date (Kg):  13.5", MonthToDateOfAchieng(session.Phone));
            }
        }
    }
}

/*
 * Runs the purchase job on the phone: a farmer's purchase weighed on the scale and typed in, a
 * cooperative's purchase synced to the back end, farmers opened by NFC card, the plucking date
 * carried into the purchase, and refused weights and empty purchases. Each test checks what the
 * screen shows, what is stored in the repositories or the envelope table, and the printed receipt.
 */
using System;
using System.Linq;
using System.Net.Http;
using Garrafen.Core.FieldAcquisition;
using Garrafen.Mobile;
using Garrafen.Mobile.Core.Envelopes;
using Garrafen.Mobile.Envelopes;
using Newtonsoft.Json;
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using PhoneStandIn;
using Xunit;

namespace Garrafen.Tests.Jobs
{
    [Collection("app")]
    public class PurchaseTests
    {
        [Fact]
        public void AClerkBuysFromAFarmerWeighingOnTheScaleAndTheReceiptIsPrinted()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.SetUpPrinter(phone);
                Clerk.OpenFarmer(phone, "Kapsoit", "Achieng");

                // With no scale chosen yet, the first weigh tap lists paired devices. Picking one
                // makes it the scale that the next weigh tap reads.
                phone.Tap("btnWeigh");
                phone.Pick("paired_devices", "BT-SCALE");
                phone.Pick("grade_spinner", "Grade A");
                phone.ScaleReads(12.5m);
                phone.Tap("btnWeigh");
                Assert.Equal("12.5", phone.Find<Android.Widget.EditText>("edt_current_weight").Text);
                phone.Tap("fabbutton");
                // With the scale reading zero, the second weighing is typed in instead.
                phone.ScaleReads(0);
                phone.Pick("grade_spinner", "Grade A");
                phone.Type("edt_current_weight", "8.3");
                phone.Tap("fabbutton");
                phone.Pick("grade_spinner", "Grade B");
                // A purchase holds one grade, so picking another grade mid-purchase only raises
                // this toast, exactly once.
                Assert.Single(phone.Toasts, t => t.StartsWith("Kindly complete the purchase of one commodity grade"));
                phone.Tap("Summary");
                // Gross weight is 12.5 + 8.3 = 20.8. The seeded settings net each weighing 1.5 kg
                // lower, giving 17.8.
                Assert.Contains("17.8 Kg", phone.Screen());
                phone.Tap("fabbutton");

                Assert.Contains("RoutesFragment", phone.Screen());
                var app = (GarrafenApplication)phone.Application;
                var purchase = Assert.Single(app.Resolve<FieldAcquisitionDataRepository>().GetAll());
                Assert.Equal(new[] { 12.5m, 8.3m }, purchase.LineItems.Select(l => l.GrossWeight).OrderByDescending(w => w));
                // The completed purchase has a command envelope queued under its document id.
                Assert.NotNull(app.Resolve<IMobileCommandEnvelopeRepository>().GetByDocumentId(purchase.FieldAcquisitionId));
                var receipt = phone.Printer.Text;
                Assert.StartsWith("---------PURCHASE---------", receipt);
                Assert.Contains("Otieno(F001)", receipt);
                Assert.Contains("Total Net Weight: 17.8", receipt);
            }
        }

        [Fact]
        public void AClerkBuysFromACooperativeAndTheBackEndTakesThePurchase()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.SetUpPrinter(phone);
                phone.Pick("vlistView", 1);
                phone.Pick("centerListView", "Kapsoit");
                // The Cooperatives tab lists the centre's cooperatives in place of its farmers.
                phone.Tap("Cooperatives");
                phone.Pick("cooperativeslistview", "Kapsoit Growers");
                phone.Pick("grade_spinner", "Grade A");
                phone.Type("edt_current_weight", "40");
                phone.Tap("fabbutton");
                phone.Tap("Summary");
                phone.Tap("fabbutton");

                var app = (GarrafenApplication)phone.Application;
                var purchase = Assert.Single(app.Resolve<FieldAcquisitionDataRepository>().GetAll());
                Assert.Equal("Kapsoit Growers Cooperative", purchase.FarmerName);
                Assert.NotNull(app.Resolve<IMobileCommandEnvelopeRepository>().GetByDocumentId(purchase.FieldAcquisitionId));
                Assert.Contains("Grower Name: Kapsoit Growers", phone.Printer.Text);
                // The 40 kg weighing nets 38.5 kg.
                Assert.Contains("Total Net Weight: 38.5", phone.Printer.Text);
                phone.Tap("SidePanel_Sync_Imageview");
                // Sync now uploads the queued envelopes, which empties the table. The back end's
                // cumulative weights then show the cooperative's supplier id with 38.5 delivered.
                phone.Tap("outbound_transactions_sync/sync_now_button");
                Assert.Empty(session.Database().Table<MobileCommandEnvelope>());
                var weights = new HttpClient().GetStringAsync(session.ServerUrl + "Cummulative/FamersCummulative").Result;
                Assert.Contains("\"SuplierId\":\"42000000-0000-0000-0000-000000000001\",\"DeliveredWeight\":38.5", weights);
            }
        }

        [Fact]
        public void AFarmersCardOpensTheirPurchaseAndACardFromAnotherRouteIsRefused()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();

                // Reading card F002 opens that farmer's purchase screen.
                phone.Nfc("F002");
                Assert.Contains("\"Kiprono Langat\"", phone.Screen());
                phone.Tap("SidePanel_Reports_Imageview");
                phone.Pick("vnavigation", "Purchases Report");
                // Backing out of a report returns to the open purchase.
                phone.Back();
                Assert.Contains("\"Kiprono Langat\"", phone.Screen());
                phone.Back();
                // Backing out of the purchase asks for confirmation: No keeps the purchase screen,
                // and Yes leaves it.
                phone.PressDialog("No");
                Assert.Contains("AcquisitionFragment", phone.Screen());
                phone.Back();
                phone.PressDialog("Yes");

                // An NDEF card for F004, a farmer who is not on the clerk's route, is refused.
                phone.Nfc("F004", NfcCardKind.Ndef);
                Assert.Contains("Farmer From Invalid Route", phone.Screen());
            }
        }

        [Fact]
        public void ThePluckingDateFromTheSidePanelDatesThePurchaseScreens()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();

                Clerk.SetUpPrinter(phone);
                // Two days back, so the picked date differs from today.
                var day = DateTime.Today.AddDays(-2);
                phone.Pick("SidePanelNavigationListview", "Plucking Date");
                phone.PickDate(day);
                phone.PressDialog("positive");
                Clerk.Buy(phone, "Chepsir", "Wanjiru", "Grade A", "12.5");

                Assert.Contains("Plucking Date: " + day.ToString("yyyy-MM-dd"), phone.Printer.Text);
                var weighing = JsonConvert.DeserializeObject<CommandEnvelope>(session.Database().Table<MobileCommandEnvelope>().Single().Contents)
                    .Commands.OfType<FieldAcquisitionDocumentAddInspectionWeighingWorkflowLineItemCommand>().Single();
                // The queued weighing command's harvest date, converted to local time, is the
                // picked day.
                Assert.Equal(day, weighing.DelegatedCommand.HarvestDate.ToLocalTime());
                Clerk.OpenFarmer(phone, "Chepsir", "Wanjiru");
                // The purchase screen title shows the same day in dd-MM-yyyy form.
                Assert.Contains("\"Produce Purchase " + day.ToString("dd-MM-yyyy") + "\"", phone.Screen());

                // With the stored ActivateHarvestPluckingDate value changed to "yes" directly in
                // the database, the Plucking Date item opens no dialog.
                session.Database().Execute("UPDATE MobileAppSettings SET Value = ? WHERE Key = ?", "yes", (int)SettingsKeys.ActivateHarvestPluckingDate);
                phone.Pick("SidePanelNavigationListview", "Plucking Date");
                Assert.Null(phone.Dialog);
            }
        }

        [Fact]
        public void AWeightOutsideTheLimitsAndAPurchaseWithNoWeighingAreRefused()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.OpenFarmer(phone, "Kapsoit", "Achieng");
                phone.Pick("grade_spinner", "Grade A");

                phone.Tap("btnWeigh");
                phone.Pick("paired_devices", "BT-SCALE");
                phone.ScaleReads(600);
                phone.Tap("btnWeigh");
                // 600 kg from the scale is outside 1 to 500, so it is refused and the weight field
                // stays empty.
                Assert.Equal("Weight should be between 1 and 500", phone.Toasts.Last());
                Assert.Equal("", phone.Find<Android.Widget.EditText>("edt_current_weight").Text);
                phone.Type("edt_current_weight", "0.5");
                phone.Tap("fabbutton");
                // A typed 0.5 kg is below 1 and is refused when the weighing is added.
                Assert.Equal("Weight should be between 1 and 500", phone.Toasts.Last());

                phone.Tap("Summary");
                phone.Tap("fabbutton");
                Assert.Equal("Kindly add a weighing before completing the purchase", phone.Toasts.Last());
                // Neither refused weighing nor the empty completion stored a purchase.
                Assert.Empty(((GarrafenApplication)phone.Application).Resolve<FieldAcquisitionDataRepository>().GetAll());
            }
        }
    }
}

/*
 * Runs the dispatch job on the phone. A purchase is bought, loaded onto KBA123A and partly
 * diverted, and then the vehicle is dispatched. The first test checks the stored dispatch summary,
 * the cleared load summaries, the printed delivery receipt and its reprint, and that the queued
 * envelopes were uploaded. The second test diverts more than was loaded and checks that the
 * dispatch is refused and nothing is stored.
 */
using Garrafen.Core.Dispatch;
using Garrafen.Core.LoadVehicle;
using Garrafen.Core.Storage;
using Garrafen.Mobile;
using Garrafen.Mobile.Envelopes;
using PhoneStandIn;
using Xunit;

namespace Garrafen.Tests.Jobs
{
    /// <summary>
    /// Part of the "app" collection, so these tests run one at a time alongside the other tests
    /// that start the app.
    /// </summary>
    [Collection("app")]
    public class DispatchTests
    {
        /// <summary>
        /// From the routes screen, an unloading of kg diverted to Chepsir from the loaded KBA123A.
        /// </summary>
        private static void DivertFromKba123A(Handset phone, string kg)
        {
            phone.Pick("SidePanelNavigationListview", "Loaded Vehicles");
            phone.Pick("VehiclesListView", "KBA123A");
            phone.Pick("transferTypeSpinner", "Diversion");
            phone.Type("weight", kg);
            phone.Type("comment", "Chepsir");
            phone.Tap("fabbutton");
            phone.PressDialog("Done");
        }

        [Fact]
        public void AClerkDispatchesAVehicleWithAnUnloadingAndItsManifestReachesTheBackEnd()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.SetUpPrinter(phone);
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                UnloadingTests.LoadKba123A(phone);
                // The 12.5 kg purchase nets 11 kg on the seeded settings. Diverting 3 kg leaves 8
                // kg, which is both the dispatch NetWeight and the net delivered on the receipt.
                DivertFromKba123A(phone, "3");
                // Cleared so that the receipt text read below holds only the delivery receipt.
                phone.Printer.Clear();

                phone.Pick("SidePanelNavigationListview", "Dispatch Vehicle");
                phone.Pick("VehiclesListView", "KBA123A");
                phone.Tap("fabbutton");

                var app = (GarrafenApplication)phone.Application;
                var dispatch = Assert.Single(app.Resolve<DispatchSummaryRepository>().GetAll());
                Assert.Equal(8m, dispatch.NetWeight);
                Assert.StartsWith("KBA123A_", dispatch.TransactionNumber);
                var summaries = app.Resolve<VehicleLoadSummaryRepository>();
                // After dispatch, the vehicle's loading and unloading summaries are both emptied.
                Assert.Empty(summaries.GetAllLoadings());
                Assert.Empty(summaries.GetAllUnLoadings());
                var receipt = phone.Printer.Text;
                Assert.StartsWith("---------Delivery---------", receipt);
                Assert.Contains("Net: 11.0 KG", receipt);
                Assert.Contains("Net Delivered: 8.0 kgs", receipt);
                // The unloading, manifest and confirm envelopes went up and the back end executed them.
                Assert.Empty(app.Resolve<Database>().Table<MobileCommandEnvelope>());

                phone.Printer.Clear();
                // The Print button reprints the same delivery under a reprint header.
                phone.PressDialog("Print");
                Assert.StartsWith("----- Delivery REPRINT----", phone.Printer.Text);
            }
        }

        [Fact]
        public void ADispatchTheManifestRefusesShowsWhyAndIsNotReportedSaved()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                UnloadingTests.LoadKba123A(phone);
                // 20 kg is more than the 11 kg net loaded, so the manifest refuses the diversion
                // when the vehicle is dispatched.
                DivertFromKba123A(phone, "20");

                phone.Pick("SidePanelNavigationListview", "Dispatch Vehicle");
                phone.Pick("VehiclesListView", "KBA123A");
                phone.Tap("fabbutton");

                Assert.Contains("Cannot unload weight greater than actual manifest weight", phone.Screen());
                Assert.DoesNotContain("Successfully Saved", phone.Screen());
                // The refused dispatch leaves no dispatch summary stored.
                Assert.Empty(((GarrafenApplication)phone.Application).Resolve<DispatchSummaryRepository>().GetAll());
            }
        }
    }
}

using System.Linq;
using Garrafen.Core.LoadVehicle;
using Garrafen.Mobile;
using PhoneStandIn;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using Xunit;

namespace Garrafen.Tests.Jobs
{
    [Collection("app")]
    public class UnloadingTests
    {
        /// <summary>
        /// The purchase loaded onto KBA123A, as LoadingTests loads it, from the routes screen back to it.
        /// </summary>
        internal static void LoadKba123A(Handset phone)
        {
            // Unlike Clerk.Load, this path also types Kamau as the driver name before confirming.
            phone.Pick("SidePanelNavigationListview", "Load Vehicle");
            phone.Pick("transporterSpinner", "KBA123A");
            phone.Type("drivernameText", "Kamau");
            phone.Tap("fabbutton");
            phone.Tap("Add");
            phone.Tap("fabbutton");
            phone.PressDialog("Finish");
        }

        /// <summary>
        /// Buys 12.5 kg, loads it onto KBA123A, then sells 3 kg off the vehicle. It checks the
        /// on-screen net weight, the stored unloading and dispatch tracker, and the printed
        /// receipt. The printer is cleared after loading, so the receipt text holds only the
        /// unloading print.
        /// </summary>
        [Fact]
        public void AClerkSellsPartOfALoadedVehicleAndTheUnloadingReceiptIsPrinted()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.SetUpPrinter(phone);
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                LoadKba123A(phone);
                phone.Printer.Clear();

                phone.Pick("SidePanelNavigationListview", "Loaded Vehicles");
                phone.Pick("VehiclesListView", "KBA123A");
                // The vehicle shows 11.0 kg net for the 12.5 kg bought, 1.5 kg less.
                Assert.Equal("11.0 Kgs", phone.Find<Android.Widget.TextView>("netweighttextview").Text);
                phone.Pick("transferTypeSpinner", "Sales");
                phone.Type("weight", "3");
                // The value typed into the comment field is what the receipt multiplies by the
                // weight: 40 times 3 gives the KSH 120 total asserted below.
                phone.Type("comment", "40");
                phone.Tap("fabbutton");

                // 11.0 kg less the 3 kg sold leaves 8.0 kg shown on the same screen.
                Assert.Contains("#netweighttextview: \"8.0 Kgs\"", phone.Screen());
                var app = (GarrafenApplication)phone.Application;
                var summaries = app.Resolve<VehicleLoadSummaryRepository>();
                // Exactly one unloading must be stored, and its fields are checked against what
                // was typed.
                var unloading = Assert.Single(summaries.GetAllUnLoadings());
                Assert.Equal(VehicleUnloadingTransferType.ForSale, unloading.TransferType);
                Assert.Equal(3m, unloading.UnloadedWeight);
                Assert.StartsWith("VUL_PC01_", unloading.DocRef);
                // The tracker for the same vehicle must hold the reduced 8 kg, so the stored
                // figure agrees with the screen.
                Assert.Equal(8m, summaries.GetAllDispatchTrackersByVehicle(unloading.VehicleId).Single().CurrentNetWeight);
                var receipt = phone.Printer.Text;
                Assert.StartsWith("--UNLOADVEHICLE SUMMARY--", receipt);
                // The receipt carries the same document reference that was stored, tying print and
                // record together.
                Assert.Contains(unloading.DocRef, receipt);
                Assert.Contains("Vehicle Registration: KBA123A", receipt);
                Assert.Contains("Unloaded Weight: 3 Kgs", receipt);
                Assert.Contains("Totals: 40*3= KSH 120", receipt);
            }
        }
    }
}

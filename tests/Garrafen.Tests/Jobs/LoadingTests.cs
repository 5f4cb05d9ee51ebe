/*
 * Runs the vehicle loading job on the phone. Purchases are bought, then loaded from the Load
 * Vehicle screen, choosing centre, grade and vehicle and ticking lots. The tests check the stored
 * loadings and dispatch trackers, each purchase's Dispatched status, the printed load receipt and
 * the upload to the back end. They also cover the settings that bypass loading, how vehicles are
 * offered per grade, lot filtering by centre, and removing lots from the summary.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Garrafen.Core;
using Garrafen.Core.FieldAcquisition;
using Garrafen.Core.LoadVehicle;
using Garrafen.Core.Storage;
using Garrafen.Mobile;
using Garrafen.Mobile.Envelopes;
using Xunit;

namespace Garrafen.Tests.Jobs
{
    [Collection("app")]
    public class LoadingTests
    {
        /// <summary>
        /// Ids of the two vehicles in the back end's seed. The tests assert them against the
        /// loading's VehicleId after the matching registration is picked on screen.
        /// </summary>
        private static readonly Guid Kba123A = new Guid("70000000-0000-0000-0000-000000000001");
        private static readonly Guid Kcb456B = new Guid("70000000-0000-0000-0000-000000000002");

        [Fact]
        public async Task AClerkLoadsAPurchaseOntoAVehicleAndTheLoadReceiptIsPrinted()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.SetUpPrinter(phone);
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                // Cleared so that the receipt read below is the load receipt alone.
                phone.Printer.Clear();

                phone.Pick("SidePanelNavigationListview", "Load Vehicle");
                phone.Pick("transporterSpinner", "KBA123A");
                phone.Type("drivernameText", "Kamau");
                phone.Tap("fabbutton");
                phone.Tap("Add");
                // Add moves the ticked lots to the load summary screen; the next fab tap and
                // Finish complete the loading.
                Assert.Contains("LoadVehicleSummaryFragment", phone.Screen());
                phone.Tap("fabbutton");
                phone.PressDialog("Finish");

                var app = (GarrafenApplication)phone.Application;
                var loading = Assert.Single(app.Resolve<VehicleLoadSummaryRepository>().GetAllLoadings());
                Assert.Equal(Kba123A, loading.VehicleId);
                var purchase = Assert.Single(app.Resolve<FieldAcquisitionDataRepository>().GetAll());
                Assert.Equal(MobileFieldAcquisitionDocumentStatus.Dispatched, purchase.MobileFieldAcquisitionDocumentStatus);
                var reference = loading.VehicleLoadingDocument.VehicleLoadingDocument.DocumentReference;
                // The loading's document reference starts with this prefix and is printed on the
                // receipt.
                Assert.StartsWith("VL_PC01_", reference);
                var receipt = phone.Printer.Text;
                Assert.StartsWith("------LOADVEHICLE SUMMARY-----", receipt);
                Assert.Contains(reference, receipt);
                Assert.Contains("Vehicle Registration: KBA123A", receipt);
                Assert.Contains("Driver Name: Kamau", receipt);
                // 12.5 kg bought nets 11 kg on the seeded settings.
                Assert.Contains("Net Weight: 11", receipt);
                // The purchase, loading and manifest envelopes were queued and the upload sent them.
                Assert.Empty(app.Resolve<Database>().Table<MobileCommandEnvelope>());
                // The farmer's id in the back end's cumulative weights shows that the uploaded
                // purchase reached the server.
                var weights = await new HttpClient().GetStringAsync(phone.Options.ServerUrl + "Cummulative/FamersCummulative");
                Assert.Contains(purchase.FarmerId.ToString(), weights);
            }
        }

        [Fact]
        public void WithLoadingBypassedThePurchaseGoesOntoTheVehicleChosenAtStart()
        {
            // No setting is the original default: loading bypassed.
            using (var session = new AppSession(("EnableByPassVehicleLoading", null), ("ActivateHarvestPluckingDate", "false")))
            {
                var phone = session.Phone;
                session.Login();
                // With the bypass setting dropped, login asks for a vehicle first. Purchases then
                // go straight onto that vehicle, so no Load Vehicle item is offered. With plucking
                // dates turned off, no Plucking Date item is offered either.
                Assert.Contains("Select Your Vehicle", phone.Screen());
                phone.PressDialog("KCB456B");
                Assert.DoesNotContain("Load Vehicle", phone.Screen());
                Assert.DoesNotContain("Plucking Date", phone.Screen());

                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");

                var app = (GarrafenApplication)phone.Application;
                var loading = Assert.Single(app.Resolve<VehicleLoadSummaryRepository>().GetAllLoadings());
                Assert.Equal(Kcb456B, loading.VehicleId);
                // The chosen vehicle's single dispatch tracker holds the 11 kg net of the 12.5 kg
                // purchase.
                Assert.Equal(11.0m, Assert.Single(app.Resolve<VehicleLoadSummaryRepository>().GetAllDispatchTrackersByVehicle(Kcb456B)).CurrentNetWeight);
                Assert.Equal(MobileFieldAcquisitionDocumentStatus.Dispatched,
                    Assert.Single(app.Resolve<FieldAcquisitionDataRepository>().GetAll()).MobileFieldAcquisitionDocumentStatus);
            }
        }

        [Fact]
        public void LotsAddedInTwoGoesAllReachTheLoadWithNetTotalsAndEachLoadingHasItsOwnReference()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                Clerk.Buy(phone, "Kapsoit", "Kiprono", "Grade A", "20");
                phone.Pick("SidePanelNavigationListview", "Load Vehicle");
                phone.Pick("transporterSpinner", "KBA123A");
                phone.Tap("fabbutton");

                // Row 2 is the 20 kg lot, which nets 18.5 kg, so that is the total after the first
                // Add.
                phone.TapInRow(2, "DispatchLoadCheckbox");
                phone.Tap("Add");
                Assert.Equal("18.5", phone.Find<Android.Widget.TextView>("totalweightvalue").Text);
                // Select All takes only the lot still listed, so with it unticked Add has nothing.
                phone.ChooseMenu("Select All");
                phone.TapInRow(1, "DispatchLoadCheckbox");
                phone.Tap("Add");
                Assert.Equal("Nothing Selected", phone.Toasts.Last());
                phone.TapInRow(1, "DispatchLoadCheckbox");
                phone.Tap("Add");
                // The second Add brings in the remaining 11 kg lot: 18.5 + 11 = 29.5.
                Assert.Equal("29.5", phone.Find<Android.Widget.TextView>("loadVehicleTransactionSummaryListTotalWeightValueText").Text);
                phone.Tap("fabbutton");
                phone.PressDialog("Finish");

                var app = (GarrafenApplication)phone.Application;
                Assert.All(app.Resolve<FieldAcquisitionDataRepository>().GetAll(),
                    p => Assert.Equal(MobileFieldAcquisitionDocumentStatus.Dispatched, p.MobileFieldAcquisitionDocumentStatus));
                var references = app.Resolve<VehicleLoadSummaryRepository>().GetAllLoadings()
                    .Select(l => l.VehicleLoadingDocument.VehicleLoadingDocument.DocumentReference).ToList();
                // Each Add produced its own loading, so the two references differ.
                Assert.Equal(2, references.Distinct().Count());
            }
        }

        [Fact]
        public void TheVehiclesOfferedFollowTheGradeAndAVehicleCarryingOneGradeIsNotOfferedForAnother()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                Clerk.Buy(phone, "Kapsoit", "Kiprono", "Grade B", "20");
                phone.Pick("SidePanelNavigationListview", "Load Vehicle");
                // Grade A is chosen first, so only the Grade A lot loads onto KBA123A.
                phone.Pick("commoditygradespinner", "Grade A");
                phone.Pick("transporterSpinner", "KBA123A");
                phone.Tap("fabbutton");
                phone.Tap("Add");
                phone.Tap("fabbutton");
                phone.PressDialog("Finish");

                phone.Pick("SidePanelNavigationListview", "Load Vehicle");
                // Once KBA123A carries Grade A, the transporter spinner offers only KCB456B, shown
                // disabled, for the remaining Grade B lot.
                Assert.Contains("Spinner #transporterSpinner: \"KCB456B\"  items: 1.\"KCB456B\" (disabled)", phone.Screen());
                phone.Tap("fabbutton");
                // The second farmer's Grade B lot is still listed to load.
                Assert.Contains("Kiprono Langat", phone.Screen());
            }
        }

        [Fact]
        public void PickingAnotherGradeOffersItsVehiclesFromTheFullListWithNoneChosen()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                Clerk.Load(phone, "KBA123A");
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                Clerk.Buy(phone, "Kapsoit", "Kiprono", "Grade B", "20");

                phone.Pick("SidePanelNavigationListview", "Load Vehicle");
                phone.Pick("commoditygradespinner", "Grade B");
                // KBA123A already carries Grade A, so it is not offered when Grade B is picked.
                Assert.DoesNotContain("KBA123A", phone.Screen());
                phone.Pick("commoditygradespinner", "Grade A");
                // Back on Grade A, KBA123A is offered again, second in the list.
                Assert.Contains("2.\"KBA123A\"", phone.Screen());
                // KCB456B, the only vehicle for Grade B, is not kept as chosen for Grade A.
                phone.Tap("fabbutton");
                // Completing with no vehicle chosen is refused with this toast.
                Assert.Equal("Please select Transporter", phone.Toasts.Last());
            }
        }

        [Fact]
        public void PickingAnotherCentreThenAGradeListsThatCentresLotsOfTheGrade()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                Clerk.Buy(phone, "Chepsir", "Wanjiru", "Grade A", "15");
                Clerk.Buy(phone, "Chepsir", "Wanjiru", "Grade B", "20");

                phone.Pick("SidePanelNavigationListview", "Load Vehicle");
                // Picking one centre and then another checks that the lot list follows the latest
                // pick.
                phone.Pick("centreSpinner", "Kapsoit Centre");
                phone.Pick("centreSpinner", "Chepsir Centre");
                phone.Pick("commoditygradespinner", "Grade B");
                phone.Pick("transporterSpinner", "KCB456B");
                phone.Tap("fabbutton");
                // The 20 kg Grade B lot at the second centre nets 18.5 kg. It is the only row, so
                // that centre's Grade A lot and the first centre's lot are left out.
                Assert.Contains("1. [x]  | Wanjiru Kamau | 18.5 Kgs", phone.Screen());
                Assert.Contains("#active_touch_list_view (1 rows)", phone.Screen());
            }
        }

        [Fact]
        public void ALotRemovedOnTheSummaryLeavesTheOthersListedAndAfterRemoveAllNothingIsLoaded()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                Clerk.Buy(phone, "Kapsoit", "Kiprono", "Grade A", "20");
                phone.Pick("SidePanelNavigationListview", "Load Vehicle");
                phone.Pick("transporterSpinner", "KBA123A");
                phone.Tap("fabbutton");
                phone.Tap("Add");

                // Picking row 1 and confirming removes the 11 kg lot, leaving the 18.5 kg lot as
                // the only row and the total.
                phone.Pick("summaryList", 1);
                phone.PressDialog("Yes");
                Assert.Contains("#summaryList (1 rows)", phone.Screen());
                Assert.Contains("| 18.5 Kg |", phone.Screen());
                Assert.Equal("18.5 Kgs", phone.Find<Android.Widget.TextView>("loadVehicleTransactionSummaryListTotalWeightValueText").Text);
                phone.ChooseMenu("Remove All");
                phone.PressDialog("Yes");
                // With every lot removed, completing stores no loading.
                phone.Tap("fabbutton");

                var app = (GarrafenApplication)phone.Application;
                Assert.Empty(app.Resolve<VehicleLoadSummaryRepository>().GetAllLoadings());
            }
        }
    }
}

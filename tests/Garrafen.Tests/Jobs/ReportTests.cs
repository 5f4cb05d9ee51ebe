/*
 * Drives the app through its four report screens after purchases and dispatches made with the
 * Clerk helpers and LoadAndDispatch, then checks what each screen shows and what its print menu
 * sends to the phone's printer. Each test opens its own AppSession, logs in, sets up the printer
 * and records the trade it needs. It then clears the printer, so the receipt it asserts holds only
 * the report's print. The expected weights follow from the purchases: a 12.5 read shows as 11.0
 * and a 20 read as 18.5, so a centre's two buys sum to 29.5.
 */
using System;
using System.Linq;
using Xunit;

namespace Garrafen.Tests.Jobs
{
    /// <summary>
    /// Sharing the app collection with the other job tests makes xUnit run them one after another,
    /// never in parallel with each other.
    /// </summary>
    [Collection("app")]
    public class ReportTests
    {
        [Fact]
        public void ThePurchaseReportLeadsFromACentreToAFarmersReceiptAndReprintsIt()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.SetUpPrinter(phone);
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                // Clearing here drops whatever the purchase printed, so the reprint's banner must
                // be the first text the printer holds.
                phone.Printer.Clear();

                phone.Tap("SidePanel_Reports_Imageview");
                phone.Pick("vnavigation", "Purchases Report");
                // The centre list shows whole kilograms (11Kgs), while the farmer list below shows
                // one decimal (11.0Kgs) for the same 12.5 read less 1.5.
                Assert.Contains("Kapsoit Centre | 11Kgs", phone.Screen());
                phone.Pick("purchases_centres_listview", "Kapsoit");
                Assert.Contains("Achieng Otieno  | 11.0Kgs", phone.Screen());
                phone.Pick("farmer_Weight_list_listview", "Achieng");
                // The transaction row is picked by position rather than by text; the receipt
                // screen it opens shows the farmer's grower code.
                phone.Pick("reports_listview", 1);
                Assert.Contains("Grower Code: F001", phone.Screen());
                phone.ChooseMenu("print_report");

                var receipt = phone.Printer.Text;
                // The reprint banner at the very start tells this receipt apart from the purchase
                // receipt cleared above.
                Assert.StartsWith("----- PURCHASE REPRINT----", receipt);
                Assert.Contains("Otieno(F001)", receipt);
                Assert.Contains("Total Net Weight: 11.0", receipt);
            }
        }

        [Fact]
        public void TheCloseOfDayPurchasesReportPrintsACentresDayAndOneTapOpensItOnce()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.SetUpPrinter(phone);
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                // This is a second farmer at the same centre: 11.0 + 18.5 gives the 29.5 that the
                // centre total expects.
                Clerk.Buy(phone, "Kapsoit", "Kiprono", "Grade A", "20");
                phone.Printer.Clear();

                phone.Tap("SidePanel_Reports_Imageview");
                phone.Pick("vnavigation", "Close of Day Purchases");
                phone.Pick("purchases_centres_listview", "Kapsoit");
                Assert.Contains("Net for centre: 29.5Kgs", phone.Screen());
                phone.ChooseMenu("action_print");

                var receipt = phone.Printer.Text;
                Assert.Contains("Centre Summary: Kapsoit Centre", receipt);
                // Each farmer prints as name:(net); here Kiprono's 20 read less 1.5 gives 18.5.
                Assert.Contains("Kiprono Langat:(18.5)", receipt);
                Assert.Contains("Total Weight For Day: 29.5Kgs", receipt);
                // After printing, one Back must land on the close-of-day centre list rather than
                // on a second copy of the report.
                phone.Back();
                Assert.Contains("CentrePurchasesFragmentCloseOfDay", phone.Screen());
            }
        }
        [Fact]
        public void TheDispatchReportLeadsFromARouteToAVehiclesDeliveryAndPrintsIt()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.SetUpPrinter(phone);
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                // The purchase goes onto KBA123A and is dispatched, so the dispatch report has
                // exactly this delivery to find.
                LoadAndDispatch(phone, "KBA123A");
                phone.Printer.Clear();

                phone.Tap("SidePanel_Reports_Imageview");
                phone.Pick("vnavigation", "Dispatch Report");
                // The route search keeps the routes whose name holds the text, in any case.
                phone.Type("search_widget", "B");
                Assert.Contains("route_list (0 rows)", phone.Screen());
                phone.Type("search_widget", "route a");
                phone.Pick("route_list", "ROUTE A");
                // The vehicle row shows whole kilograms, while the delivery's centre row below
                // shows one decimal.
                Assert.Contains("KBA123A | 11 Kgs", phone.Screen());
                phone.Pick("generic_listview", "KBA123A");
                // The delivery is picked by its position in the list, not by its text.
                phone.Pick("generic_listview", 1);
                Assert.Contains("Kapsoit Centre | 11.0 Kgs", phone.Screen());
                // Only the start of the transaction number is checked: the vehicle registration
                // followed by an underscore.
                Assert.StartsWith("Transaction number:KBA123A_", phone.Find<Android.Widget.TextView>("header_tv").Text);
                Assert.Contains("Total Weight net: 11", phone.Find<Android.Widget.TextView>("footer_tv").Text);
                phone.ChooseMenu("print_btn");

                var receipt = phone.Printer.Text;
                Assert.StartsWith("---------Delivery---------", receipt);
                Assert.Contains("Vehicle Registration: KBA123A", receipt);
                Assert.Contains("Net Delivered: 11.0 kgs", receipt);
            }
        }

        [Fact]
        public void TheCloseOfDayDispatchReportPrintsTheDeliveriesOfThePickedDay()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.SetUpPrinter(phone);
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                LoadAndDispatch(phone, "KBA123A");
                // Kiprono buys after the first dispatch, so KCB456B carries only his 18.5 while
                // KBA123A keeps Achieng's 11.0.
                Clerk.Buy(phone, "Kapsoit", "Kiprono", "Grade A", "20");
                LoadAndDispatch(phone, "KCB456B");
                phone.Printer.Clear();

                phone.Tap("SidePanel_Reports_Imageview");
                phone.Pick("vnavigation", "Close of Day Dispatch");
                phone.Pick("route_list", "ROUTE A");
                // The centre's farmers: the search takes its text as typed, and after searching
                // one tap opens one screen.
                phone.Pick("sales__commandsFragment_listView", "Kapsoit");
                phone.Type("search_widget", "(");
                Assert.Contains("farmer_list (0 rows)", phone.Screen());
                phone.Type("search_widget", "Ach");
                phone.Pick("farmer_list", "Achieng");
                phone.Back();
                Assert.Contains("FarmersReportFragment", phone.Screen());
                phone.Back();
                // Accepting the date dialog without picking a date keeps its default, and the
                // printed date below shows that default is today; both purchases then total 29.5
                // for the centre.
                phone.ChooseMenu("filter_by_date");
                phone.PressDialog("OK");
                Assert.Contains("Kapsoit Centre | 29.5(KG)", phone.Screen());
                // next moves from the centre totals to one row per vehicle delivery.
                phone.Tap("next");
                Assert.Contains("Kapsoit Centre  KBA123A  11.0 Kgs", phone.Screen());
                Assert.Contains("Kapsoit Centre  KCB456B  18.5 Kgs", phone.Screen());
                phone.ChooseMenu("menu_action_print");

                var receipt = phone.Printer.Text;
                Assert.StartsWith("Close Of Day (Delivery)", receipt);
                Assert.Contains("Vehicle Reg: KBA123A", receipt);
                Assert.Contains("Total Weight For Day: 29.5Kgs", receipt);
                // The receipt writes the day as day-month-year with dashes.
                Assert.Contains("Date: " + DateTime.Today.ToString("dd-MM-yyyy"), receipt);
                // The picked day also narrows the dispatch report.
                phone.Tap("SidePanel_Reports_Imageview");
                phone.Pick("vnavigation", "Dispatch Report");
                phone.Pick("route_list", "ROUTE A");
                // KBA123A still shows, since its dispatch falls on the day picked above.
                Assert.Contains("KBA123A | 11 Kgs", phone.Screen());
                // And the purchase report's transactions, whose receipt opens from the dated list.
                phone.Tap("SidePanel_Reports_Imageview");
                phone.Pick("vnavigation", "Purchases Report");
                phone.Pick("purchases_centres_listview", "Kapsoit");
                phone.Pick("farmer_Weight_list_listview", "Achieng");
                // The transaction row is again picked by position from the day-narrowed list.
                phone.Pick("reports_listview", 1);
                Assert.Contains("Grower Code: F001", phone.Screen());
            }
        }

        [Fact]
        public void AnEarlierDayPickedLeavesTodaysDispatchesOutAndOneCloseOpensOneReceipt()
        {
            using (var session = new AppSession())
            {
                var phone = session.Phone;
                session.Login();
                Clerk.SetUpPrinter(phone);
                Clerk.Buy(phone, "Kapsoit", "Achieng", "Grade A", "12.5");
                LoadAndDispatch(phone, "KBA123A");
                phone.Printer.Clear();
                phone.Tap("SidePanel_Reports_Imageview");
                phone.Pick("vnavigation", "Close of Day Dispatch");
                phone.Pick("route_list", "ROUTE A");

                phone.ChooseMenu("filter_by_date");
                // Tomorrow is refused with a toast, and the list keeps today's single 11.0
                // delivery.
                phone.PickDate(DateTime.Today.AddDays(1));
                phone.PressDialog("OK");
                Assert.Equal("Please Select a date before today.", phone.Toasts.Last());
                Assert.Contains("Kapsoit Centre | 11.0(KG)", phone.Screen());
                var yesterday = DateTime.Today.AddDays(-1);
                phone.ChooseMenu("filter_by_date");
                phone.PickDate(yesterday);
                phone.PressDialog("OK");
                // Yesterday holds no deliveries, so the centre list comes back empty.
                Assert.Contains("sales__commandsFragment_listView (0 rows)", phone.Screen());
                phone.Tap("next");
                // The next screen still shows the picked day even though there are no rows.
                Assert.Contains("Date: " + yesterday.ToString("dd-MM-yyyy"), phone.Screen());
                // The empty day prints as shown: its day, no rows, nothing weighed.
                phone.ChooseMenu("menu_action_print");
                var receipt = phone.Printer.Text;
                Assert.StartsWith("Close Of Day (Delivery)", receipt);
                Assert.Contains("Date: " + yesterday.ToString("dd-MM-yyyy"), receipt);
                Assert.DoesNotContain("Vehicle Reg:", receipt);
                // With no rows, the total prints as a bare 0 with no decimal.
                Assert.Contains("Total Weight For Day: 0Kgs", receipt);
                // One Back after printing returns to the close-of-day dispatch screen, not to a
                // second receipt.
                phone.Back();
                Assert.Contains("CloseOfDayDispatchReportFragment", phone.Screen());
            }
        }

        /// <summary>
        /// Loads every purchase onto the vehicle and dispatches it.
        /// </summary>
        private static void LoadAndDispatch(PhoneStandIn.Handset phone, string vehicle)
        {
            // The navigation side panel is opened first; the Dispatch Vehicle row is picked from
            // its list once loading is done.
            phone.Tap("SidePanel_Navigation_Imageview");
            Clerk.Load(phone, vehicle);
            phone.Pick("SidePanelNavigationListview", "Dispatch Vehicle");
            phone.Pick("VehiclesListView", vehicle);
            // The floating button dispatches the picked vehicle, and Done answers the dialog it
            // raises.
            phone.Tap("fabbutton");
            phone.PressDialog("Done");
        }
    }
}

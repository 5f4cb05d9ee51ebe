using Xunit;

namespace Garrafen.Tests.Jobs
{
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
                phone.Printer.Clear();

                phone.Tap("SidePanel_Reports_Imageview");
                phone.Pick("vnavigation", "Purchases Report");
                Assert.Contains("Kapsoit Centre | 11Kgs", phone.Screen());
                phone.Pick("purchases_centres_listview", "Kapsoit");
                Assert.Contains("Achieng Otieno  | 11.0Kgs", phone.Screen());
                phone.Pick("farmer_Weight_list_listview", "Achieng");
                phone.Pick("reports_listview", 1);
                Assert.Contains("Grower Code: F001", phone.Screen());
                phone.ChooseMenu("print_report");

                var receipt = phone.Printer.Text;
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
                Clerk.Buy(phone, "Kapsoit", "Kiprono", "Grade A", "20");
                phone.Printer.Clear();

                phone.Tap("SidePanel_Reports_Imageview");
                phone.Pick("vnavigation", "Close of Day Purchases");
                phone.Pick("purchases_centres_listview", "Kapsoit");
                Assert.Contains("Net for centre: 29.5Kgs", phone.Screen());
                phone.ChooseMenu("action_print");

                var receipt = phone.Printer.Text;
                Assert.Contains("Centre Summary: Kapsoit Centre", receipt);
                Assert.Contains("Kiprono Langat:(18.5)", receipt);
                Assert.Contains("Total Weight For Day: 29.5Kgs", receipt);
                phone.Back();
                Assert.Contains("CentrePurchasesFragmentCloseOfDay", phone.Screen());
            }
        }
    }
}

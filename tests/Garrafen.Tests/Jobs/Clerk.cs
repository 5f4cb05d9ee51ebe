using PhoneStandIn;

namespace Garrafen.Tests.Jobs
{
    /// <summary>
    /// Steps a clerk repeats across jobs, as PurchaseTests takes them: the printer chosen through
    /// Settings, a purchase with a typed weighing from the routes screen back to it, and every
    /// purchase loaded onto a vehicle.
    /// </summary>
    public static class Clerk
    {
        public static void SetUpPrinter(Handset phone)
        {
            phone.Tap("SidePanel_Settings_Imageview");
            phone.Pick("vsettings", "Printer Setup");
            phone.PressDialog("DPP-250");
            phone.PressDialog("savePrinter");
            phone.Pick("paired_devices", "DPP-250");
            phone.Tap("SidePanel_Navigation_Imageview");
        }

        /// <summary>
        /// From the routes screen to the purchase screen of a farmer, searching as a clerk does.
        /// </summary>
        public static void OpenFarmer(Handset phone, string centre, string farmer)
        {
            phone.Pick("vlistView", 1);
            phone.Type("search_widget", centre.Substring(0, 3));
            phone.Pick("centerListView", centre);
            phone.Type("search_widget", farmer.Substring(0, 3));
            phone.Pick("farmersListView", farmer);
        }

        public static void Buy(Handset phone, string centre, string farmer, string grade, string kg)
        {
            OpenFarmer(phone, centre, farmer);
            phone.Pick("grade_spinner", grade);
            phone.Type("edt_current_weight", kg);
            phone.Tap("fabbutton");
            phone.Tap("Summary");
            phone.Tap("fabbutton");
        }

        public static void Load(Handset phone, string vehicle)
        {
            phone.Pick("SidePanelNavigationListview", "Load Vehicle");
            phone.Pick("transporterSpinner", vehicle);
            phone.Tap("fabbutton");
            phone.Tap("Add");
            phone.Tap("fabbutton");
            phone.PressDialog("Finish");
        }
    }
}

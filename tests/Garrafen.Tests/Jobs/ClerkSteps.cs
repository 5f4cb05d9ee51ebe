using Garrafen.Core.Storage;
using Garrafen.Mobile;

namespace Garrafen.Tests.Jobs
{
    /// <summary>
    /// Steps a clerk takes on the way to the jobs under test, as at the Device console.
    /// </summary>
    internal static class ClerkSteps
    {
        /// <summary>
        /// Settings tab: the paired scale becomes the one the purchase screen weighs with.
        /// </summary>
        public static void SetUpScale(this AppSession session, string scale = "BT-SCALE")
        {
            var phone = session.Phone;
            phone.Tap("SidePanel_Settings_Imageview");
            phone.Pick("vsettings", "Weighing Scale Setup");
            phone.PressDialog("positive");
            phone.Pick("paired_devices", scale);
        }

        /// <summary>
        /// One weighing of Grade A from a farmer of a centre on the clerk's route, the purchase
        /// completed from its summary.
        /// </summary>
        public static void Buy(this AppSession session, string centre, string farmerCode, decimal kg)
        {
            var phone = session.Phone;
            phone.Tap("SidePanel_Navigation_Imageview");
            phone.Pick("SidePanelNavigationListview", "My Routes");
            phone.Pick("vlistView", 1);
            phone.Pick("centerListView", centre);
            phone.Pick("farmersListView", farmerCode);
            phone.Pick("grade_spinner", "Grade A");
            phone.ScaleReads(kg);
            phone.Tap("btnWeigh");
            phone.Tap("fabbutton");
            phone.Tap("Summary");
            phone.Tap("fabbutton");
        }

        public static Database Database(this AppSession session)
        {
            return ((GarrafenApplication)session.Phone.Application).Resolve<Database>();
        }
    }
}

/*
 * Covers sign-in and sign-out on a fresh session. A valid login must land on MainActivity with a
 * route from the master data on screen. Logging out must return to LoginActivity, and Back from
 * there must leave no activity at all. A wrong password must keep the clerk on LoginActivity with
 * the refusal message.
 */
using Garrafen.Mobile;
using Xunit;

namespace Garrafen.Tests.Jobs
{
    [Collection("app")]
    public class LoginTests
    {
        [Fact]
        public void ANewClerkSignsInGetsTheMasterDataAndSeesTheirRoutes()
        {
            using (var session = new AppSession())
            {
                session.Login();

                Assert.IsType<MainActivity>(session.Phone.Activity);
                // ROUTE A can only be on screen once the master data has come down with the login.
                Assert.Contains("ROUTE A", session.Phone.Screen());
            }
        }

        [Fact]
        public void AfterLogoutBackDoesNotLeadIntoTheSignedOutScreens()
        {
            using (var session = new AppSession())
            {
                session.Login();
                session.Phone.Pick("SidePanelNavigationListview", "Logout");
                session.Phone.PressDialog("Yes");
                // Logout asks to confirm, and only Yes leads back to LoginActivity.
                Assert.IsType<LoginActivity>(session.Phone.Activity);

                session.Phone.Back();
                // A null activity after Back means no signed-in screen was left on the back stack
                // to return to.
                Assert.Null(session.Phone.Activity);
            }
        }

        [Fact]
        public void AWrongPasswordIsRefusedAndTheClerkStaysOnTheLoginScreen()
        {
            using (var session = new AppSession())
            {
                // Only the password is overridden; the rest of Login's defaults stay as they are.
                session.Login(password: "wrong");

                Assert.IsType<LoginActivity>(session.Phone.Activity);
                Assert.Contains("Invalid username or password", session.Phone.Screen());
            }
        }
    }
}

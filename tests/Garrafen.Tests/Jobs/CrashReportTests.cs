using System;
using Garrafen.Core.Error;
using PhoneStandIn;
using Xunit;

namespace Garrafen.Tests.Jobs
{
    [Collection("app")]
    public class CrashReportTests
    {
        [Fact]
        public void ACrashDuringAnActionIsReportedAtTheNextStartAndThenCleared()
        {
            using (var session = new AppSession())
            {
                session.Login();
                Assert.Throws<AppCrashException>(() => session.Phone.Do(() => throw new InvalidOperationException("the scale's cable was pulled")));

                session.Restart();
                Assert.Contains("The app stopped unexpectedly the last time it ran.", session.Phone.Screen());
                session.Phone.PressDialog("Details");
                Assert.Contains("the scale's cable was pulled", session.Phone.Screen());
                session.Phone.PressDialog("Close");

                Assert.Empty(session.Database().Table<UncaughtExceptionLogEntry>());
                session.Restart();
                Assert.Null(session.Phone.Dialog);
            }
        }
    }
}

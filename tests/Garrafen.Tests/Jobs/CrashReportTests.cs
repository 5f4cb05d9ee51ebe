/*
 * Checks that a crash inside the running app is reported once, at the next start. It signs in,
 * forces a crash and restarts. The report dialog and its details must appear, and no file may be
 * left at sdcard/Garrafen_xam.db. Closing the dialog must empty the uncaught-exception log, so a
 * second restart opens with no dialog.
 */
using System;
using System.IO;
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
                // The crash surfaces to the test as AppCrashException; only the next start reads
                // what it left behind.
                Assert.Throws<AppCrashException>(() => session.Phone.Crash());

                session.Restart();
                Assert.Contains("The app stopped unexpectedly the last time it ran.", session.Phone.Screen());
                // No file named Garrafen_xam.db may exist under sdcard in the phone's storage
                // folder when the report shows.
                Assert.False(File.Exists(Path.Combine(session.Phone.StorageFolder, "sdcard", "Garrafen_xam.db")));
                session.Phone.PressDialog("Details");
                // The details dialog carries the message of the crash forced two steps earlier.
                Assert.Contains("shell-induced crash", session.Phone.Screen());
                session.Phone.PressDialog("Close");

                // The log table is empty only after Close is pressed, which is what keeps the
                // report from showing again.
                Assert.Empty(session.Database().Table<UncaughtExceptionLogEntry>());
                session.Restart();
                // A second restart with nothing logged must open without any dialog.
                Assert.Null(session.Phone.Dialog);
            }
        }
    }
}

/*
 * Checks the app's use of the location service. The first test sets a fix, then makes one weighed
 * purchase. It reads the one queued command envelope back from the database and expects the same
 * coordinates on its create-document command. The second test starts with GPS required and
 * location off. It expects a prompt at sign-in, and once location is on, a later fix must reach
 * GpsCoordinatesRepository.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Garrafen.Mobile.Core.GPS;
using Garrafen.Mobile.Envelopes;
using Newtonsoft.Json;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.AcquisitionDocument;
using Xunit;

namespace Garrafen.Tests.Jobs
{
    [Collection("app")]
    public class GpsTests
    {
        [Fact]
        public void TheLastLocationFixIsStampedOnTheNextPurchase()
        {
            using (var session = new AppSession())
            {
                session.Login();
                // The fix is set before the purchase, so the purchase has to pick up this stored
                // fix rather than one taken at weighing.
                session.Phone.Location(-0.3677, 35.2831);
                session.SetUpScale();
                session.Buy("Kapsoit", "F001", 12.5m);

                // Single fails if the purchase queued no envelope or more than one.
                var queued = session.Database().Table<MobileCommandEnvelope>().Single();
                // Contents holds the envelope as JSON. Of the commands it carries, exactly one
                // must be the create-document command that gets stamped.
                var create = JsonConvert.DeserializeObject<CommandEnvelope>(queued.Contents).Commands
                    .OfType<CreateFieldAcquisitionDocumentCommand>().Single();
                Assert.Equal(-0.3677, create.Latitude);
                Assert.Equal(35.2831, create.Longitude);
            }
        }

        [Fact]
        public void WhereTheSettingAsksForGpsAndLocationIsOffTheAppAsksToTurnItOn()
        {
            // The tuple passes the EnableGps setting as true to the session before sign-in.
            using (var session = new AppSession(("EnableGps", "true")))
            {
                var phone = session.Phone;
                // Location is switched off before sign-in, so the check runs at start rather than
                // mid-job.
                phone.LocationOn(false);
                session.Login();
                Assert.Contains("Location (GPS) is switched off", phone.Screen());

                phone.LocationOn(true);
                // Pressing positive after location is back on must close the prompt, which the
                // next assert checks.
                phone.PressDialog("positive");
                Assert.Null(phone.Dialog);
                phone.Location(-0.3677, 35.2831);
                // The fix set after the prompt closes must be what the repository returns, read
                // through the application's resolver.
                Assert.Equal(-0.3677, ((Garrafen.Mobile.GarrafenApplication)phone.Application).Resolve<GpsCoordinatesRepository>().GetCoordinates().Latitude);
            }
        }
    }
}

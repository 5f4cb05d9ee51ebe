/*
 * Checks that the master data lookup service finds a hub saved through HubRepository when given
 * that hub's master data reference. Only the hub repository is passed in; every other dependency
 * is null.
 */
using System;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Core.Sync;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Xunit;

namespace Garrafen.Tests.Sync
{
    public class MobileMasterDataLookupServiceTests
    {
        [Fact]
        public void AHubReferenceFindsTheStoredHub()
        {
            var database = new Database(new TempFolder());
            var hub = new Hub(Guid.NewGuid()) { Name = "Kericho Hub", ParentCostCentre = new CostCentreRef(), Region = new RegionRef() };
            new HubRepository(database).Save(hub);
            var lookup = new MobileMasterDataLookupService(null, null, null, null, null, null, null, null, null, new HubRepository(database));

            // The hub comes back with both the id and the name it was stored with.
            var found = lookup.GetEntity(hub.GetMasterDataRef()) as Hub;
            Assert.Equal(hub.Id, found.Id);
            Assert.Equal("Kericho Hub", found.Name);
        }
    }
}

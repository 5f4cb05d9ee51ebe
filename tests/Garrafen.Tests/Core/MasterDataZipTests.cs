/*
 * Checks that the master data zip service writes archives that its own UnZip methods read back.
 * The service is built with a DispatchProxy for every constructor dependency. Each sync call it
 * makes then returns whatever the test put in the static Seed for the item type that call asks
 * for. Seeding must happen before an archive is created, and seeds stay in place for any later
 * test in the same process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.MasterDataDTO.Util;
using Solnoto.Core.Utility.MasterData;
using Xunit;

namespace Garrafen.Tests.Core
{
    public class MasterDataZipTests
    {
        /// <summary>
        /// Answers every ISync*Service call with the seeded items of the type it asks for.
        /// </summary>
        public class SyncSource : DispatchProxy
        {
            /// <summary>
            /// Keyed by item type. A type with no entry gives an empty item array, which is why the
            /// Country entry below holds zero items. Being static, entries outlive the test that
            /// set them.
            /// </summary>
            public static readonly Dictionary<Type, object[]> Seed = new Dictionary<Type, object[]>();

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                // The item type is the first generic argument of the called method's return type,
                // so every proxied sync method must return a generic result.
                var itemType = targetMethod.ReturnType.GetGenericArguments()[0];
                object[] items;
                Seed.TryGetValue(itemType, out items);
                // Array.Copy throws if a seeded object is not of itemType, so each seed array must
                // hold only objects of its key's type.
                var typed = Array.CreateInstance(itemType, items == null ? 0 : items.Length);
                if (items != null) Array.Copy(items, typed, items.Length);
                var info = Activator.CreateInstance(targetMethod.ReturnType);
                targetMethod.ReturnType.GetProperty("EntityName").SetValue(info, itemType.Name);
                targetMethod.ReturnType.GetProperty("MasterDataItems").SetValue(info, typed);
                return info;
            }
        }

        private static MasterDataZipService Service()
        {
            var ctor = typeof(MasterDataZipService).GetConstructors().Single();
            // Each constructor parameter gets its own proxy of its declared interface type, so
            // this helper does not change when the service gains or loses sync dependencies.
            var args = ctor.GetParameters().Select(p => (object)DispatchProxy.Create(p.ParameterType, typeof(SyncSource))).ToArray();
            return (MasterDataZipService)ctor.Invoke(args);
        }

        [Fact]
        public void EachArchiveEntryIsReadBackByItsUnZipMethod()
        {
            var farmer = new Farmer { Id = Guid.NewGuid() };
            farmer.PersonalDetails.FirstName = "Achieng";
            var hub = new Hub(Guid.NewGuid()) { Name = "Hub" };
            SyncSource.Seed[typeof(Farmer)] = new object[] { farmer };
            SyncSource.Seed[typeof(Hub)] = new object[] { hub };
            SyncSource.Seed[typeof(Route)] = new object[] { new Route(Guid.NewGuid()) { Name = "R1", ParentHub = hub.GetMasterDataRef() } };
            var service = Service();

            var full = service.CreateGarrafenZipArchive(new QueryMasterData());
            Assert.Equal("Achieng", service.UnZipFarmer(full).MasterDataItems.Single().PersonalDetails.FirstName);
            Assert.Equal(hub.GetMasterDataRef(), service.UnZipHub(full).MasterDataItems.Single().GetMasterDataRef());
            Assert.Equal(hub.GetMasterDataRef(), service.UnZipRoute(full).MasterDataItems.Single().ParentHub);
            // Country was never seeded, so its entry is written with no items and reads back with
            // a count of zero.
            Assert.Equal(0, service.UnZipCountry(full).ItemCount());

            // the handheld archive carries only the kinds a clerk needs, its hub among them
            var mobile = service.CreateMobileGarrafenZipArchive(new QueryMasterData());
            Assert.Equal(farmer.Id, service.UnZipFarmer(mobile).MasterDataItems.Single().Id);
            Assert.Equal(hub.Id, service.UnZipHub(mobile).MasterDataItems.Single().Id);
            // The mobile archive carries no farm entry, so UnZipFarm gives null rather than an
            // empty result.
            Assert.Null(service.UnZipFarm(mobile));
        }
    }
}

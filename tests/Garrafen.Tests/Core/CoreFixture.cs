/*
 * Stands in for the master-data lookup and the outgoing envelope router that the core's workflows
 * are given, backed by a few in-memory entities built per instance. The constructor links the
 * clerk and route to the hub, then indexes every entity by its Id. Lookups read that index, and
 * routing appends to a public list that tests inspect. The static Kilos helper and the two info
 * builders give tests the values they pass into workflows.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.ClientApp;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.DomainCommands.Commands.CommandPackage;
using Solnoto.Core.Services.MasterData;
using Solnoto.Core.Workflow.WorkflowShared;

namespace Garrafen.Tests.Core
{
    /// <summary>
    /// A small set of master data (hub, clerk, route, centre, farmer, grade), a lookup over it and
    /// a router that keeps the envelopes it is handed: what the app gives the core's workflows.
    /// </summary>
    public class CoreFixture : IMasterDataLookupService, IOutgoingCommandEnvelopeRouter
    {
        /// <summary>
        /// Each field gets a fresh Guid per fixture, so ids never carry over between fixtures.
        /// </summary>
        public readonly Hub Hub = new Hub(Guid.NewGuid()) { Name = "Hub" };
        public readonly PurchasingClerk Clerk = new PurchasingClerk(Guid.NewGuid()) { Name = "Clerk" };
        public readonly User User = new User { Id = Guid.NewGuid(), Username = "clerk1", UserType = UserType.PurchasingClerk };
        public readonly Route Route = new Route(Guid.NewGuid()) { Name = "Route 1" };
        public readonly Centre Centre = new Centre { Id = Guid.NewGuid(), Name = "Centre 1" };
        public readonly Farmer Farmer = new Farmer { Id = Guid.NewGuid() };
        public readonly CommodityGrade Grade = new CommodityGrade(Guid.NewGuid()) { Name = "Grade A" };
        /// <summary>
        /// Envelopes passed to RouteCommandEnvelope, kept in the order they arrived.
        /// </summary>
        public readonly List<CommandEnvelope> Routed = new List<CommandEnvelope>();

        /// <summary>
        /// Index from each entity's Id to the entity, filled once in the constructor and read by
        /// both lookups.
        /// </summary>
        private readonly Dictionary<Guid, object> _entities = new Dictionary<Guid, object>();

        public CoreFixture()
        {
            // The clerk and the route both point at the hub, so lookups from either reach the same
            // hub entity.
            Clerk.ParentCostCentre = Hub.GetMasterDataRef();
            Route.ParentHub = Hub.GetMasterDataRef();
            Farmer.PersonalDetails.FirstName = "Achieng";
            Farmer.PersonalDetails.Surname = "Otieno";
            Grade.Commodity = new CommodityRef { Id = Guid.NewGuid(), Name = "Tea" };
            // Reads each entity's Id by reflection, so every entity listed here needs a public
            // Guid property named Id.
            foreach (var entity in new object[] { Hub, Clerk, Route, Centre, Farmer, Grade })
                _entities[(Guid)entity.GetType().GetProperty("Id").GetValue(entity)] = entity;
        }

        /// <summary>
        /// Builds a weight in kilos, e.g. Kilos(300) for a 300 kg line.
        /// </summary>
        public static CommodityUnitOfMeasure Kilos(decimal value)
        {
            return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, value);
        }

        /// <summary>
        /// Origination carries the route; Info below has only the user and the clerk's cost centre.
        /// </summary>
        public DocumentWorkflowOriginationInfo Origination()
        {
            return new DocumentWorkflowOriginationInfo { User = User, CostCentre = Clerk, Route = Route.GetMasterDataRef() };
        }

        public DocumentWorkflowInfo Info()
        {
            return new DocumentWorkflowInfo { User = User, CostCentre = Clerk };
        }

        public MasterEntity<T> GetEntity<T>(T masterDataRef) where T : MasterDataRef
        {
            object entity;
            // Returns null when the Id is unknown or when the stored entity is not a
            // MasterEntity<T>.
            return _entities.TryGetValue(masterDataRef.Id, out entity) ? entity as MasterEntity<T> : null;
        }

        /// <summary>
        /// A no-op, because the index is built once and nothing is cached to clear.
        /// </summary>
        public void VoidMasterDataCache()
        {
        }

        /// <summary>
        /// Looks up the supplier by the acquisition's SupplierId, so a supplier id that was never
        /// indexed yields null.
        /// </summary>
        public MasterEntity<T> GetSupplier<T>(AcquisitionDetails acquisitionDetails) where T : MasterDataRef
        {
            object entity;
            return _entities.TryGetValue(acquisitionDetails.SupplierId, out entity) ? entity as MasterEntity<T> : null;
        }

        /// <summary>
        /// No transporter is indexed, so this is always null.
        /// </summary>
        public Transporter GetTransporter(TransporterRef masterDataRef)
        {
            return null;
        }

        public void RouteCommandEnvelope(CommandEnvelope envelope)
        {
            Routed.Add(envelope);
        }
    }
}

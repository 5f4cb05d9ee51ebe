/*
 * Drives the hub's workflows, resolved from a fresh back end that is built from the stub server's
 * seed file, and then reads back the documents and stock that the back end kept. Helper methods
 * chain the steps that later tests build on. A weighbridge delivery is weighed and confirmed, then
 * graded into the first stack, then part of that stock is allocated to a warehouse receipt. Stock
 * balances are read per cost centre and grade, and optionally per owner, with a missing balance
 * read as zero. The inventory tests compare the balances that tracking on and tracking off produce
 * after the same take-in and move.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Garrafen.Server;
using Garrafen.Tests.Jobs;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
using Solnoto.Core.Workflow.Acquisition;
using Solnoto.Core.Workflow.InventoryWorkflow;
using Solnoto.Core.Workflow.ReceptionGrading;
using Solnoto.Core.Workflow.WarehouseReceiptWorkflow;
using Solnoto.Core.Workflow.WorkflowShared;
using Xunit;
using static Garrafen.Tests.Core.CoreFixture;

namespace Garrafen.Tests.Core
{
    /// <summary>
    /// The hub's jobs, each through its workflow's interface at the back end: what a workflow
    /// submits is executed there by the project's handlers and kept in the back end's stores.
    /// </summary>
    public class HubWorkflowTests
    {
        /// <summary>
        /// Loaded from the repository's copy of the seed file, which is the same file the stub
        /// server reads by default.
        /// </summary>
        private readonly Seed _seed = Seed.Load(Path.Combine(AppSession.Root, "stubs", "Server", "seed.json"));
        private readonly BackEnd _backEnd;
        private readonly DocumentWorkflowOriginationInfo _atHub;

        public HubWorkflowTests()
        {
            // A new back end for each test instance, so documents, inventory and journal start
            // empty in every test.
            _backEnd = new BackEnd(_seed);
            // The first seed user and hub, with an empty route, are used as the origin for every
            // workflow call.
            _atHub = new DocumentWorkflowOriginationInfo { User = _seed.User[0], CostCentre = _seed.Hub[0], Route = RouteRef.CreateEmpty() };
        }

        /// <summary>
        /// Resolving from the back end's container means that what a workflow submits reaches that
        /// back end's handlers and stores.
        /// </summary>
        private T Workflow<T>() => _backEnd.Container.GetInstance<T>();
        private CommodityGrade GradeA => _seed.CommodityGrade[0];
        /// <summary>
        /// Stock owned by the first hub, with the producer ownership type, which is the owner the
        /// graded stock is expected under.
        /// </summary>
        private CommodityInventoryOwnership HubOwned => new CommodityInventoryOwnership(_seed.Hub[0].Id, CommodityInventoryOwnershipType.OwnedByProducer);

        private decimal Held<T>(CostCentre at, CommodityInventoryOwnership owner = null) where T : CommodityInventory
        {
            // Checks balances for GradeA only; when no balance exists the method returns 0 instead
            // of null.
            return _backEnd.Inventory.Balance<T>(at.GetMasterDataRef(), GradeA.GetMasterDataRef(), owner)?.Balance.Value ?? 0;
        }

        /// <summary>
        /// 8400 kg loaded, 6100 kg unloaded, and one line of baskets for each count given.
        /// </summary>
        private HubAcquisitionDocument WeighedOnTheWeighbridge(params int[] basketLines)
        {
            // The calls run in this order: create, start the weighbridge workflow, loaded weight,
            // unloaded weight, one container line per basket count, confirm the weighing, then
            // confirm and submit the document.
            var hub = Workflow<IHubAcquisitionDocumentWorkflow>();
            var delivery = hub.CreateForFarmer(_atHub, AcquisitionType.Purchase, AcquisitionPurchaseType.Cash, "HA-1", _seed.Farmer[0], _seed.Transporter[0], "Achieng");
            hub.CreateWeighBridgeWorkflow(_atHub, delivery);
            hub.CreateLoadedWeight(_atHub, delivery, Kilos(8400));
            hub.CreatedUnloadedWeight(_atHub, delivery, Kilos(6100));
            foreach (var baskets in basketLines)
                hub.ContainerInfo(_atHub, delivery, _seed.ContainerType[0], GradeA, baskets, DateTime.Today);
            hub.ConfirmWeighing(_atHub, delivery);
            hub.SubmitChanges(hub.Confirm(_atHub, delivery));
            // Returns the local document; tests read the kept copy from the back end's store by
            // its Id.
            return delivery;
        }

        private ReceptionGradingDocument Graded(HubAcquisitionDocument delivery)
        {
            var grading = Workflow<IReceptionGradingWorkflow>();
            // Single requires the delivery to yield exactly one grading document and throws
            // otherwise.
            var document = grading.GenerateFromHubAcquisitionDocument(_atHub, delivery, "RG-1").Single();
            grading.AddInspectionProperty(_atHub, document, _seed.CommodityInspectionProperty[0].GetMasterDataRef(), "12");
            grading.CreateBatchWeighingWorkflow(_atHub, document, new WeighScaleRef { Id = _seed.WeighScale[0].Id }, "BW-1");
            // Ten baskets at 1.5 kg tare, weighed together at 2280 kg.
            var baskets = new ContainerInfo { ContainerTypeId = _seed.ContainerType[0].Id, ContainerTareValueKilos = 1.5m, NoContainers = 10 };
            grading.BatchWeighingWorkflowWeighContainer(_atHub, document, baskets, Kilos(2280));
            grading.ConfirmBatchWeighingWorkflow(_atHub, document);
            // The expected stack and hub balances afterwards are 2280 kg, the figure passed to the
            // batch weighing, not the 2285 kg net weighed at the weighbridge.
            grading.SubmitChanges(grading.Grade(_atHub, document, GradeA.GetMasterDataRef()));
            return document;
        }

        private AllocateInventoryToWarehouseReceiptDocument AllocatedFromGradedStock(decimal kilos)
        {
            // Grades a 10-basket delivery first, so the first stack holds 2280 kg owned by the hub
            // before anything is allocated.
            Graded(WeighedOnTheWeighbridge(10));
            var allocate = Workflow<IAllocateInventoryToWarehouseReceiptWorkflow>();
            var amounts = new List<AmountPerStore>
            {
                new AmountPerStore(Guid.NewGuid()) { Store = _seed.Stack[0].GetMasterDataRef(), StoreAmount = Kilos(kilos), StartDayOfValidity = DateTime.Today }
            };
            // Takes the stock from the hub-owned balance of the first stack.
            var allocation = allocate.Allocate(_atHub, Guid.NewGuid(), _seed.Hub[0], GradeA, HubOwned, amounts);
            allocate.SubmitChanges(allocation);
            return allocation;
        }

        [Fact]
        public void AnAcceptedGateInspectionIsKeptAndRaisesAHubAcquisition()
        {
            var gate = Workflow<IGateInspectionWorkflow>();
            var inspection = gate.CreateForFarmer(_seed.Farmer[0], _seed.Transporter[0], AcquisitionType.Purchase, AcquisitionPurchaseType.Cash, "Achieng");
            gate.AddCommodityDetails(inspection, GradeA, 10);
            gate.AddCommodityInspectionPropertyDetails(inspection, _seed.CommodityInspectionProperty[0].GetMasterDataRef(), "12");
            gate.SubmitChanges(gate.Confirm(inspection, true), _atHub);

            // Confirming with true accepts the inspection, and the kept copy must be confirmed.
            Assert.Equal(GateInspectionDocumentStatus.Confirmed, _backEnd.Documents.Get<GateInspectionDocument>(inspection.Id).GateInspectionDocumentStatus);
            // The accepted inspection must have produced a hub acquisition that names the same
            // farmer and transporter.
            var raised = _backEnd.Documents.Get<HubAcquisitionDocument>(inspection.GeneratedHubAcquisitionDocument.Id);
            Assert.Equal(_seed.Farmer[0].Id, raised.AcquisitionDetails.SupplierId);
            Assert.Equal(_seed.Transporter[0].Id, raised.Transporter.Id);
        }

        [Fact]
        public void AWeighbridgeDeliveryIsKeptConfirmedWeighingTheVehiclesDifferenceLessItsBaskets()
        {
            var kept = _backEnd.Documents.Get<HubAcquisitionDocument>(WeighedOnTheWeighbridge(10).Id);

            Assert.Equal(HubAcquisitionDocumentStatus.Confirmed, kept.Status);
            // 8400 − 6100 − 10 × 1.5 = 2285 kg.
            Assert.Equal(8400m - 6100m - 10 * 1.5m, kept.NetWeight().Value);
        }

        [Fact]
        public void AWeighbridgeDeliveryOverTwoBasketLinesWeighsTheVehiclesDifferenceOnce()
        {
            var kept = _backEnd.Documents.Get<HubAcquisitionDocument>(WeighedOnTheWeighbridge(10, 6).Id);

            // Baskets from both lines are summed (10 + 6 = 16) while the vehicle difference is
            // counted once: 2300 − 24 = 2276 kg.
            Assert.Equal(8400m - 6100m - 16 * 1.5m, kept.NetWeight().Value);
        }

        [Fact]
        public void AFlatbedDeliveryIsKeptConfirmedWeighingItsLinesLessTheirBaskets()
        {
            // A flatbed delivery has no vehicle weights; each line carries its own weight and
            // basket count.
            var hub = Workflow<IHubAcquisitionDocumentWorkflow>();
            var delivery = hub.CreateForFarmer(_atHub, AcquisitionType.Purchase, AcquisitionPurchaseType.Cash, "HA-2", _seed.Farmer[0], _seed.Transporter[0], "Achieng");
            hub.CreateFlatbedWorkflow(_atHub, delivery);
            hub.AddFlatbedLineItem(_atHub, delivery, _seed.ContainerType[0], GradeA, 2, Kilos(50), DateTime.Today);
            hub.AddFlatbedLineItem(_atHub, delivery, _seed.ContainerType[0], GradeA, 4, Kilos(90), DateTime.Today);
            hub.ConfirmFlatbedWeighing(_atHub, delivery);
            hub.SubmitChanges(hub.Confirm(_atHub, delivery));

            var kept = _backEnd.Documents.Get<HubAcquisitionDocument>(delivery.Id);
            Assert.Equal(HubAcquisitionDocumentStatus.Confirmed, kept.Status);
            // 50 + 90 − (2 + 4) × 1.5 = 131 kg.
            Assert.Equal(50m + 90m - 6 * 1.5m, kept.NetWeight().Value);
        }

        [Fact]
        public void AGradedDeliveryIsKeptAndItsStockReceivedIntoTheAcceptedStack()
        {
            var kept = _backEnd.Documents.Get<ReceptionGradingDocument>(Graded(WeighedOnTheWeighbridge(10)).Id);

            Assert.Equal(ReceptionGradingStatus.Graded, kept.Status);
            // The stack balance is kept per owner, while the hub balance read here passes no
            // owner.
            Assert.Equal(2280m, Held<StackCommodityWithOwnershipInventory>(_seed.Stack[0], HubOwned));
            Assert.Equal(2280m, Held<HubCommodityInventory>(_seed.Hub[0]));
        }

        [Fact]
        public void AllocatingToAWarehouseReceiptHandsTheStockToTheReceipt()
        {
            var allocation = AllocatedFromGradedStock(1000);

            Assert.NotNull(_backEnd.Documents.Get<AllocateInventoryToWarehouseReceiptDocument>(allocation.Id));
            // 2280 − 1000 = 1280 kg stays with the hub, and the other 1000 kg is now held under
            // the receipt's ownership.
            Assert.Equal(1280m, Held<StackCommodityWithOwnershipInventory>(_seed.Stack[0], HubOwned));
            Assert.Equal(1000m, Held<StackCommodityWithOwnershipInventory>(_seed.Stack[0], allocation.AssignedToWarehouseReceiptOwnership));
        }

        [Fact]
        public void DeallocatingGivesTheStockBackToItsOriginalOwner()
        {
            var allocation = AllocatedFromGradedStock(1000);
            var deallocate = Workflow<IDeallocateInventoryFromWarehouseReceiptWorkflow>();
            // Deallocation is built from the allocation document, which names the stock and
            // ownership to reverse.
            var deallocation = deallocate.Deallocate(_atHub, allocation);
            deallocate.SubmitChanges(deallocation);

            Assert.NotNull(_backEnd.Documents.Get<DeallocateInventoryFromWareHouseReceiptDocument>(deallocation.Id));
            // The full 2280 kg is back with the hub and nothing remains under the receipt's
            // ownership.
            Assert.Equal(2280m, Held<StackCommodityWithOwnershipInventory>(_seed.Stack[0], HubOwned));
            Assert.Equal(0m, Held<StackCommodityWithOwnershipInventory>(_seed.Stack[0], allocation.AssignedToWarehouseReceiptOwnership));
        }

        /// <summary>
        /// 300 kg taken into the accepted stack, then 100 kg of it moved to the rejected stack.
        /// </summary>
        private void TakeInAndMove(ICommodityInventoryWorkflow inventory)
        {
            // One transfer note and one journal info are shared by both calls.
            var note = new DocumentRef(Guid.NewGuid(), DocumentType.CommodityTransfer);
            var info = new InventoryJournalTransactionInfo(null, "Stock movement");
            inventory.CommodityInventoryAddToCostCentre(GradeA.GetMasterDataRef(), Kilos(300), HubOwned, _seed.Stack[0].GetMasterDataRef(), DateTime.UtcNow, note, info, DateTime.Today);
            inventory.CommodityInventoryTransferBetweenCostCentres(GradeA.GetMasterDataRef(), Kilos(100), HubOwned, _seed.Stack[0].GetMasterDataRef(),
                _seed.Stack[1].GetMasterDataRef(), DateTime.UtcNow, note, info, DateTime.Today);
        }

        [Fact]
        public void WithTrackingOnStockIsKeptPerOwnerInEachStackAndRolledUpToStoresAndHub()
        {
            TakeInAndMove(Workflow<CommodityInventoryWorkflowTrackOn>());

            // Together the take-in and the move leave three journal entries.
            Assert.Equal(3, _backEnd.Inventory.Journal.Count);
            Assert.Equal(200m, Held<StackCommodityWithOwnershipInventory>(_seed.Stack[0], HubOwned));
            Assert.Equal(100m, Held<StackCommodityWithOwnershipInventory>(_seed.Stack[1], HubOwned));
            // The first stack rolls up into the accepted-grade store and the second into the
            // rejected-grade store, so the stores hold 200 kg and 100 kg.
            Assert.Equal(200m, Held<StoreCommodityWithOwnershipInventory>(_seed.AcceptedGradeStore[0], HubOwned));
            Assert.Equal(100m, Held<StoreCommodityInventory>(_seed.RejectedGradeStore[0]));
            // Moving stock between two stacks of the same hub leaves the hub's 300 kg unchanged.
            Assert.Equal(300m, Held<HubCommodityWithOwnershipInventory>(_seed.Hub[0], HubOwned));
        }

        [Fact]
        public void WithTrackingOffStockIsKeptPerOwnerAtTheHubOnly()
        {
            TakeInAndMove(Workflow<CommodityInventoryWorkflowTrackOff>());

            Assert.Equal(3, _backEnd.Inventory.Journal.Count);
            // With tracking off, stack balances are read without an owner.
            Assert.Equal(200m, Held<StackCommodityInventory>(_seed.Stack[0]));
            Assert.Equal(100m, Held<StoreCommodityInventory>(_seed.RejectedGradeStore[0]));
            // No per-owner stack or store balances are created at all.
            Assert.Empty(_backEnd.Inventory.Balances.OfType<StackCommodityWithOwnershipInventory>());
            Assert.Empty(_backEnd.Inventory.Balances.OfType<StoreCommodityWithOwnershipInventory>());
            // Only the hub keeps a per-owner balance, which still holds the full 300 kg.
            Assert.Equal(300m, Held<HubCommodityWithOwnershipInventory>(_seed.Hub[0], HubOwned));
        }
    }
}

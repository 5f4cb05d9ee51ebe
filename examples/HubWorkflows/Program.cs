/*
 * Runs one farmer's delivery through the hub workflows against a back end built in process from a
 * seed file, printing what the back end holds after each stage. Each workflow comes from the back
 * end's container and gets the same origination info: the first user, the first hub and an empty
 * route. Each is committed with SubmitChanges before anything is read back. Reception grading
 * starts from the acquisition created at the weighbridge, and deallocation reverses the allocation
 * object that the warehouse-receipt workflow returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Garrafen.Server;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.EquipmentEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;
using Solnoto.Core.Workflow.Acquisition;
using Solnoto.Core.Workflow.ReceptionGrading;
using Solnoto.Core.Workflow.WarehouseReceiptWorkflow;
using Solnoto.Core.Workflow.WorkflowShared;

namespace HubWorkflows
{
    /// <summary>
    /// A farmer's delivery at the hub through Solnoto.Core's hub workflows on the back-end
    /// stand-in: gate inspection, weighbridge, reception grading, a warehouse receipt allocated
    /// and deallocated. Prints what the back end keeps.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The seed is read from the folder of the built program, not the working directory, so
            // seed.json must be copied to the output.
            var seed = Seed.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var backEnd = new BackEnd(seed);
            // Each seed list used here is indexed at 0, so the seed needs at least one hub, grade,
            // user, farmer, transporter, inspection property, weigh scale, container type and
            // stack.
            var hub = seed.Hub[0];
            var grade = seed.CommodityGrade[0];
            var atHub = new DocumentWorkflowOriginationInfo { User = seed.User[0], CostCentre = hub, Route = RouteRef.CreateEmpty() };

            // At the gate: inspected and accepted, which raises a hub acquisition document.
            var gate = backEnd.Container.GetInstance<IGateInspectionWorkflow>();
            var inspection = gate.CreateForFarmer(seed.Farmer[0], seed.Transporter[0], AcquisitionType.Purchase, AcquisitionPurchaseType.Cash, "Achieng");
            gate.AddCommodityDetails(inspection, grade, 10);
            gate.AddCommodityInspectionPropertyDetails(inspection, seed.CommodityInspectionProperty[0].GetMasterDataRef(), "12");
            gate.Confirm(inspection, true);
            gate.SubmitChanges(inspection, atHub);
            Console.WriteLine("Gate inspection accepted: hub acquisition {0} raised", inspection.GeneratedHubAcquisitionDocument.Id);

            // On the weighbridge: the loaded and the empty vehicle, ten baskets of grade A.
            var acquisition = backEnd.Container.GetInstance<IHubAcquisitionDocumentWorkflow>();
            var delivery = acquisition.CreateForFarmer(atHub, AcquisitionType.Purchase, AcquisitionPurchaseType.Cash, "HA-1", seed.Farmer[0], seed.Transporter[0], "Achieng");
            acquisition.CreateWeighBridgeWorkflow(atHub, delivery);
            // The loaded and empty weighings of 8400 kg and 6100 kg differ by 2300 kg.
            acquisition.CreateLoadedWeight(atHub, delivery, Kilos(8400));
            acquisition.CreatedUnloadedWeight(atHub, delivery, Kilos(6100));
            acquisition.ContainerInfo(atHub, delivery, seed.ContainerType[0], grade, 10, DateTime.Today);
            // The weighing is confirmed before the acquisition. The document is fetched from the
            // back end only after SubmitChanges, so the print below shows the stored copy rather
            // than delivery.
            acquisition.ConfirmWeighing(atHub, delivery);
            acquisition.Confirm(atHub, delivery);
            acquisition.SubmitChanges(delivery);
            var received = backEnd.Documents.Get<HubAcquisitionDocument>(delivery.Id);
            Console.WriteLine("Weighbridge: {0}, net {1} kg", received.Status, received.NetWeight().Value);

            // Reception grading: moisture noted, the ten baskets weighed again, graded A.
            var grading = backEnd.Container.GetInstance<IReceptionGradingWorkflow>();
            // Single throws unless exactly one reception grading document comes from this
            // acquisition, so a delivery that yields none or several stops the example here.
            var document = grading.GenerateFromHubAcquisitionDocument(atHub, delivery, "RG-1").Single();
            grading.AddInspectionProperty(atHub, document, seed.CommodityInspectionProperty[0].GetMasterDataRef(), "12");
            grading.CreateBatchWeighingWorkflow(atHub, document, new WeighScaleRef { Id = seed.WeighScale[0].Id }, "BW-1");
            // Ten baskets with a 1.5 kg tare each make 15 kg of containers within the 2280 kg
            // weighed.
            var baskets = new ContainerInfo { ContainerTypeId = seed.ContainerType[0].Id, ContainerTareValueKilos = 1.5m, NoContainers = 10 };
            grading.BatchWeighingWorkflowWeighContainer(atHub, document, baskets, Kilos(2280));
            grading.ConfirmBatchWeighingWorkflow(atHub, document);
            grading.Grade(atHub, document, grade.GetMasterDataRef());
            grading.SubmitChanges(document);
            var graded = backEnd.Documents.Get<ReceptionGradingDocument>(document.Id);
            Console.WriteLine("Reception grading: {0}, {1}", graded.Status, graded.GradeStorageStatus);
            PrintStack(backEnd, seed.Stack[0], grade);

            // A warehouse receipt takes 1000 kg of the hub's stock, and gives it back.
            var owner = new CommodityInventoryOwnership(hub.Id, CommodityInventoryOwnershipType.OwnedByProducer);
            var amounts = new List<AmountPerStore>
            {
                new AmountPerStore(Guid.NewGuid()) { Store = seed.Stack[0].GetMasterDataRef(), StoreAmount = Kilos(1000), StartDayOfValidity = DateTime.Today }
            };
            var allocate = backEnd.Container.GetInstance<IAllocateInventoryToWarehouseReceiptWorkflow>();
            // The owner, the hub's id marked OwnedByProducer, is what ToCommodityOwner gives for a
            // purchase when the hub is passed as producer; a fresh Guid is passed on each run.
            var allocation = allocate.Allocate(atHub, Guid.NewGuid(), hub, grade, owner, amounts);
            allocate.SubmitChanges(allocation);
            Console.WriteLine("Allocated to warehouse receipt {0}", allocation.AssignedToWarehouseReceiptOwnership.OwnerLookupId);
            PrintStack(backEnd, seed.Stack[0], grade);

            var deallocate = backEnd.Container.GetInstance<IDeallocateInventoryFromWarehouseReceiptWorkflow>();
            // Deallocate is given the allocation returned above, and its result is submitted in
            // the same statement.
            deallocate.SubmitChanges(deallocate.Deallocate(atHub, allocation));
            Console.WriteLine("Deallocated");
            PrintStack(backEnd, seed.Stack[0], grade);
        }

        private static CommodityUnitOfMeasure Kilos(decimal value)
        {
            return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos, value);
        }

        private static void PrintStack(BackEnd backEnd, Stack stack, Solnoto.Core.Domain.Master.CommodityEntities.CommodityGrade grade)
        {
            // OfType keeps only per-owner stack balances, and the filter on the stack's id leaves
            // one printed line per balance record at this stack.
            foreach (var balance in backEnd.Inventory.Balances.OfType<StackCommodityWithOwnershipInventory>().Where(b => b.StoredAtCostCentreRef.Id == stack.Id))
            {
                Console.WriteLine("  {0}, {1} {2}: {3} kg", stack.Name, balance.OwnedBy.OwnershipType, balance.OwnedBy.OwnerLookupId, balance.Balance.Value);
            }
        }
    }
}

/*
 * Checks how weight is shared out over a container batch whose two lines weigh 300 kg and 200 kg.
 * The checks cover a goods received note, stock postings, a transporter's note and an owner
 * batch's reconciliation. Each expected number is worked out from that 3:2 split or from the
 * baskets' tare. Every test builds its own batch from the shared fixture and basket info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Xunit;
using static Garrafen.Tests.Core.CoreFixture;

namespace Garrafen.Tests.Core
{
    /// <summary>
    /// The hub's printouts and reconciliation over a batch of two lines: the lines' weights add up
    /// to the batch's weight once.
    /// </summary>
    public class HubReceiptTests
    {
        private readonly CoreFixture _core = new CoreFixture();
        /// <summary>
        /// Two baskets at 1.5 kg each make 3 kg of tare per line that uses this info.
        /// </summary>
        private readonly ContainerInfo _baskets = new ContainerInfo { ContainerNo = "C1", ContainerTareValueKilos = 1.5m, NoContainers = 2 };

        /// <summary>
        /// Both lines get new supplier Guids, so neither supplier is in the fixture's index.
        /// </summary>
        private ContainerBatch TwoSuppliersBatch()
        {
            var batch = new ContainerBatch { ContainerInfo = _baskets, Grade = _core.Grade.GetMasterDataRef() };
            // 300 kg and 200 kg, a 3:2 ratio that the expected shares below follow.
            foreach (var kilos in new[] { 300m, 200m })
                batch.LineItems.Add(new ContainerBatchLineItem { GrossWeight = Kilos(kilos), AcquisitionDetails = new AcquisitionDetails { Name = "Achieng", SupplierId = Guid.NewGuid() } });
            return batch;
        }

        [Fact]
        public void AGradedContainerBatchsNoteSharesTheWeighedWeightBetweenItsLines()
        {
            var weighing = new BatchInspectionWeighingWorkflowDocument();
            // A single weighing line whose 450 kg net is what the note divides among the batch's
            // lines.
            weighing.WeighingWorkflowLineItems = new List<BatchInspectionWeighingWorkflowLineItem> { new BatchInspectionWeighingWorkflowLineItem { NetWeight = Kilos(450) } };
            var grading = new ReceptionGradingDocument
            {
                Status = ReceptionGradingStatus.Graded, Clerk = _core.User.GetMasterDataRef(), DocumentIssuerCostCentre = _core.Hub.GetMasterDataRef(),
                InspectedGrade = _core.Grade.GetMasterDataRef(), InspectionBatch = TwoSuppliersBatch(), BatchWeighingDocument = weighing
            };

            var note = GoodsReceivedNote.GenerateGoodsReceivedNote(grading);

            // 450 split 3:2 gives 450 × 300/500 = 270 and 450 × 200/500 = 180, so the shares add
            // back to 450 with no tare taken off.
            Assert.Equal(new[] { 270m, 180m }, note.ContainerDetails.Select(l => l.NetWeight));
        }

        [Fact]
        public void AGradedContainerBatchsSuppliersShareTheManifestWeightInTheirStockPostings()
        {
            var grading = new ReceptionGradingDocument { Status = ReceptionGradingStatus.Graded, InspectedGrade = _core.Grade.GetMasterDataRef(), InspectionBatch = TwoSuppliersBatch() };

            // 900 kg is the manifest weight handed in, which is then split over the suppliers.
            var postings = grading.GetInventoryPostings(_core.Hub.GetMasterDataRef(), null, 900m);

            // 900 × 3/5 = 540 and 900 × 2/5 = 360, one posting per line in line order.
            Assert.Equal(new[] { 540m, 360m }, postings.Select(p => p.Weight.Value));
        }

        [Fact]
        public void AManifestsTransporterNoteSplitsTheWeighbridgesWeightBetweenItsLines()
        {
            var gate = new WeighbridgeInspectionWeighingWorkflowDocument
            {
                Status = InspectionWorkflowDocumentStatus.Confirmed, LoadedVehicleWeight = Kilos(8400), UnloadedVehicleWeight = Kilos(6100)
            };
            // Two weighbridge lines share one pair of vehicle weights.
            gate.WeighingWorkflowLineItems.Add(new WeighbridgeInspectionWeighingWorkflowLineItem { Grade = _core.Grade.GetMasterDataRef(), ShippingContainerInfo = _baskets });
            gate.WeighingWorkflowLineItems.Add(new WeighbridgeInspectionWeighingWorkflowLineItem { Grade = _core.Grade.GetMasterDataRef(), ShippingContainerInfo = _baskets });
            var manifest = new VehicleManifest
            {
                Status = VehicleManifestStatus.WeighingConfirmed, Transporter = new TransporterRef("KBA123A"), Clerk = _core.User.GetMasterDataRef(),
                DocumentIssuerCostCentre = _core.Hub.GetMasterDataRef(), InspectionWorkflowDocument = gate
            };
            manifest.CommodityBatches.Add(TwoSuppliersBatch());

            // The total is 8400 − 6100 = 2300 kg, counted once rather than once per weighing line.
            Assert.Equal(8400m - 6100m, TransporterGRN.GenerateTransporterGrn(manifest).TotalWeight().Value);
        }

        [Fact]
        public void AnOwnerBatchsReconciliationEntriesCarryTheirOwnLinesWeight()
        {
            var owner = new OwnerBatch { ParentDocument = new DocumentRef(Guid.NewGuid(), Solnoto.Core.Domain.Transactional.DocumentType.VehicleLoadingDocument), AcquisitionDetails = new AcquisitionDetails() };
            // Each line carries the 3 kg basket tare.
            foreach (var kilos in new[] { 60m, 40m })
                owner.LineItems.Add(new OwnerBatchLineItem { GrossWeight = Kilos(kilos), ContainerInfo = _baskets, Grade = _core.Grade.GetMasterDataRef() });
            var loaded = new BatchedBatch();
            loaded.CommodityBatches.Add(owner);

            var entries = VehicleManifestReconciliation.Generate(loaded).Containers;

            // Each entry is its own line less its tare: 60 − 3 = 57 and 40 − 3 = 37.
            Assert.Equal(new[] { 57m, 37m }, entries.Select(e => e.NetWeight.Value));
        }
    }
}

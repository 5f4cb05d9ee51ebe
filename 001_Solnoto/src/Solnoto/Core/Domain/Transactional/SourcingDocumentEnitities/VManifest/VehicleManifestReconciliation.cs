/*
 * Turns a group of commodity batches into reconciliation entries, with the batch type deciding how
 * many entries each batch gives. Generate walks the batches in order. Each owner batch becomes one
 * entry per line item, each container batch becomes a single entry, and a new reconciliation
 * holding all of them is returned. Any other batch type stops the whole build with an exception,
 * so no partial result comes back. TotalNoContainers then counts the distinct containers across
 * the collected entries.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using System.Linq;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest
{
    public class VehicleManifestReconciliation
    {
        /// <summary>
        /// Starts with an empty list, so TotalNoContainers returns 0 on a fresh instance rather
        /// than failing.
        /// </summary>
        public VehicleManifestReconciliation()
        {
            Containers = new List<ReconciliationContainer>();
        }

        public int TotalNoContainers
        {
            get
            {
                // Counts distinct ContainerInfo values as ContainerInfo's own equality decides.
                // Entries for containers A, A and B give 2, and a null ContainerInfo counts as one
                // value.
                return Containers.Select(o => o.ContainerInfo).Distinct().Count();
            }
        }

        public List<ReconciliationContainer> Containers { get; set; }
        /// <summary>
        /// Builds entries in the order of CommodityBatches: an owner batch with three line items
        /// adds three entries, and a container batch adds one. With no batches, the result holds an
        /// empty list.
        /// </summary>
        public static VehicleManifestReconciliation Generate(BatchedBatch batchedBatches)
        {
            List<ReconciliationContainer> containerDetailsForReconciliations = new List<ReconciliationContainer>();

            foreach (var commodityBatch in batchedBatches.CommodityBatches)
            {
                var vehicleLoadingDocument = commodityBatch.ParentDocument;
                // Each as cast gives null on a type mismatch, so the checks below choose the case,
                // trying OwnerBatch first.
                OwnerBatch ownerBatch = commodityBatch as OwnerBatch;
                ContainerBatch containerBatch = commodityBatch as ContainerBatch;
               

                if (ownerBatch != null)
                {
                    // Select is lazy, but AddRange below enumerates it at once. Each line item
                    // becomes one entry that shares the batch's acquisition type, parent document
                    // and batch reference.
                    var reconciliationWise = ownerBatch.LineItems.Select(n =>
                    {
                        var container = new ReconciliationContainer();
                        container.ReconciliationContainerType = ReconciliationContainerType.OwnerBatch;
                        // Each entry carries its own line's net weight, in the batch's unit, so
                        // the entries of a batch add up to its overall net weight once.
                        container.NetWeight = new CommodityUnitOfMeasure(ownerBatch.OverallNetWeight.UnitOfMeasure, n.NetWeight);                        
                        container.FieldAcquisitionDocument = ownerBatch.ParentDocument;
                        container.ContainerInfo = n.ContainerInfo;
                        container.Grade = n.Grade;
                        // A single pair: the owner batch's acquisition details with the batch's
                        // parent document, which is the same document also stored as
                        // FieldAcquisitionDocument.
                        container.SupplierAndFieldAcquisitionDocumentInfo = new[] {new Tuple<AcquisitionDetails, DocumentRef>(ownerBatch.AcquisitionDetails, vehicleLoadingDocument) };
                        container.FromBatch = ownerBatch.GetBatchRef();
                        container.AcquisitionType = ownerBatch.AcquisitionDetails.AcquisitionType;
                        return container;
                    });
                    containerDetailsForReconciliations.AddRange(reconciliationWise);
                }
                else if (containerBatch != null)
                {
                    // A container batch yields one entry for the whole container, using the
                    // batch's overall net weight and one supplier pair per line item.
                    ReconciliationContainer container = new ReconciliationContainer
                    {
                        ReconciliationContainerType = ReconciliationContainerType.ContainerBatch,
                        FieldAcquisitionDocument = containerBatch.ParentDocument,
                        NetWeight = containerBatch.OverallNetWeight,
                        ContainerInfo = containerBatch.ContainerInfo,
                        Grade = containerBatch.Grade,
                        VehicleLoadingDocumentId = commodityBatch.ParentDocument.Id,
                        FromBatch = containerBatch.GetBatchRef(),
                        SupplierAndFieldAcquisitionDocumentInfo = containerBatch.LineItems.Select(n => Tuple.Create(n.AcquisitionDetails, n.DocumentReference)).ToArray(),
                        AcquisitionType = containerBatch.AggregatedLineItems.First().AcquisitionDetails.AcquisitionType
                    };

                    containerDetailsForReconciliations.Add(container);
                }
                else
                {
                    // Reached for any batch that is neither kind, and the exception discards the
                    // entries built so far.
                    throw new Exception("Invalid batch type in Vehicle Manifest reconciliation generate");
                }


            }

            return new VehicleManifestReconciliation { Containers = containerDetailsForReconciliations };
        }

        /// <summary>
        /// One row of the reconciliation. Generate fills every member except Centre, which it never
        /// assigns.
        /// </summary>
        public class ReconciliationContainer
        {
            public AcquisitionType AcquisitionType { get; set; }
            public ReconciliationContainerType ReconciliationContainerType { get; set; }                     
            public CommodityBatchRef FromBatch { get; set; }            
            public DocumentRef FieldAcquisitionDocument { get; set; }
            public ContainerInfo ContainerInfo { get; set; }
            /// <summary>
            /// Owner-batch entries carry one pair, while container-batch entries carry one pair per
            /// line item of the batch.
            /// </summary>
            public Tuple<AcquisitionDetails, DocumentRef>[] SupplierAndFieldAcquisitionDocumentInfo { get; set; }
            public CommodityUnitOfMeasure NetWeight { get; set; }
            
            public CentreRef Centre { get; set; }
            /// <summary>
            /// Set only for container-batch entries, from the batch's parent document; owner-batch
            /// entries keep Guid.Empty.
            /// </summary>
            public Guid VehicleLoadingDocumentId { get; set; }

            public CommodityGradeRef Grade { get; set; }
            
        }

        /// <summary>
        /// Numbering starts at 1, so an unassigned value of 0 matches neither member.
        /// </summary>
        public enum ReconciliationContainerType
        {
            OwnerBatch = 1,
            ContainerBatch = 2
        }
    }
}

/*
 * Builds the inspected batch for a field acquisition weighed on a hanging scale by rewriting the
 * batch that was submitted for inspection, using the weighing document's line items. Validation
 * checks only that the submitted batch is a FieldAcquisitionBatch, then defers to the shared
 * checks in WeighingStrategy. Generation requires a FieldInspectionWeighingWorkflowDocument and
 * takes one of two paths. With numbered containers it emits one batch line item per container
 * number; otherwise it collapses every weighing line into a single bulk line item. Both paths
 * replace the submitted batch's Id, reference, parent document and line items, and return that
 * same object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;


namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    class FieldAcquisitionWeighingHangingScaleStrategy: WeighingStrategy, IInspectionTypeStrategy
    {
        public Tuple<bool, string> ValidateSubmittedForInspectionBatch(InspectionWorkflowDocument inspectionWorkflowDocument, CommodityBatch commodityBatch)
        {
            string ret = "";

            // The as cast lets subclasses of FieldAcquisitionBatch through; a batch of any other
            // type, or null, fails here before the shared checks run.
            var bb = commodityBatch as FieldAcquisitionBatch;
            
            if (bb == null)
            {
                return Tuple.Create(false, "Invalid field acquisition batch");    
            }
                
            // The shared result, with its comma-terminated messages, is returned as is.
            var result = ValidateSubmittedBatch(commodityBatch);

            return result;
        }

        public CommodityBatch GenerateInspectedBatch(InspectionWorkflowDocument inspectionWorkflowDocument)
        {
  
            var doc = inspectionWorkflowDocument as FieldInspectionWeighingWorkflowDocument;
            if (doc == null)
            {
                // Any other document type stops generation with an exception rather than a failed
                // result, because this method must return a batch.
                throw new InspectionTypeStrategyException("GenerateInspectedBatch invalid InspectionWorkflowDocument, should", InspectionType.FieldAcquisitionWeighing_HangingScale);
            }
            // The submitted batch is the object that gets rewritten and returned; no new batch is
            // created.
            var sourceBatch = inspectionWorkflowDocument.BatchSubmittedForInspection as FieldAcquisitionBatch; 
            if (doc.HasNumberedContainers())
            {
                // Weighings are grouped by container number, so two weighings of container A and
                // one of container B give two groups.
                var groupedByContainerNo = doc.WeighingWorkflowLineItems.GroupBy((n) => n.ShippingContainerInfo.ContainerNo);
                
                // A fresh Id is assigned, so the returned batch no longer carries the Id it was
                // submitted with.
                sourceBatch.Id = Guid.NewGuid();
                sourceBatch.BatchReference = string.Format("FieldAcquisitionBatch_{0}", doc.Id);
                sourceBatch.ParentDocument = doc.GetDocumentRef();
                // Each group yields one line item whose net weight is the sum of its weighings, in
                // the unit of the group's first weighing; e.g. weighings of 40 and 35 for
                // container A give 75. Container info and harvest date come from the group's first
                // weighing, and every line item takes the grade of the document's first weighing.
                sourceBatch.LineItems = groupedByContainerNo.Select((n) => new FieldAcquisitionBatchLineItem()
                                                                                        {
                                                                                            Id = Guid.NewGuid(),
                                                                                            Grade =
                                                                                                doc.WeighingWorkflowLineItems
                                                                                                    [0].Grade,
                                                                                            InspectionDocument = new DocumentRef(doc.Id, doc.DocumentType),
                                                                                            ContainerInfo = n.First().ShippingContainerInfo,
                                                                                            NetWeight = new CommodityUnitOfMeasure(n.First().NetWeight.UnitOfMeasure, n.Sum((x) => x.NetWeight.Value)),
                                                                                            HarvestDate = n.First().HarvestDate
                                                                                        }).ToList();

                
            }
            else
            {
                //bulk - no numbered containers
                var containerInfo = doc.WeighingWorkflowLineItems[0].ShippingContainerInfo;
                // The bulk path reads unit, container type, tare and harvest date from the first
                // weighing only.
                var netWeight = doc.WeighingWorkflowLineItems[0].NetWeight;
                var harvestDate = doc.WeighingWorkflowLineItems[0].HarvestDate;
                
                sourceBatch.Id = Guid.NewGuid();
                sourceBatch.BatchReference = string.Format("FieldAcquisition_{0}", doc.Id);
                sourceBatch.ParentDocument = doc.GetDocumentRef();
                // The single bulk line item sums container counts and net weights over all
                // weighings; e.g. lines with 3 and 2 containers netting 120 and 80 give 5
                // containers and 200.
                sourceBatch.LineItems = new List<FieldAcquisitionBatchLineItem>() { new FieldAcquisitionBatchLineItem()
                                                                                        {
                                                                                            Id = Guid.NewGuid(),
                                                                                            Grade =
                                                                                                doc.WeighingWorkflowLineItems
                                                                                                    [0].Grade,
                                                                                            InspectionDocument = new DocumentRef(doc.Id, doc.DocumentType),
                                                                                            ContainerInfo = new ContainerInfo(){ContainerTypeId = containerInfo.ContainerTypeId, ContainerTareValueKilos = containerInfo.ContainerTareValueKilos, NoContainers = doc.WeighingWorkflowLineItems.Sum((n) => n.ShippingContainerInfo.NoContainers)},
                                                                                            NetWeight = new CommodityUnitOfMeasure(netWeight.UnitOfMeasure, doc.WeighingWorkflowLineItems.Sum((n) => n.NetWeight.Value)),
                                                                                            HarvestDate = harvestDate
                                                                                        }};
                
            }
            // The returned batch is the same object held by BatchSubmittedForInspection, now with
            // a new Id and line items.
            return sourceBatch;
        }
    }
}

/*
 * Contract for a rule set chosen per inspection type. One method checks a submitted batch against
 * an inspection workflow document, and the other builds the inspected batch from that document.
 */
using System;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    public interface IInspectionTypeStrategy
    {
        /// <summary>
        /// Returns a bool paired with a string.
        /// </summary>
        Tuple<bool, string> ValidateSubmittedForInspectionBatch(InspectionWorkflowDocument inspectionWorkflowDocument, CommodityBatch commodityBatch);
        CommodityBatch GenerateInspectedBatch(InspectionWorkflowDocument inspectionWorkflowDocument);
    }
}

using System;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Workflow.WorkflowShared;

namespace Solnoto.Core.Workflow.Acquisition
{
    /// <summary>
    /// Workflow for doing inspection of a consignment that is waiting to be weighted before getting on the scale
    /// 
    /// Both inspection and weighting are two different procesess, buuuutt if gate inspection says that a 
    /// inspection consignment is not succesfull, then there is no need for a weighing to be initiated for that batch
    /// </summary>
    public interface IGateInspectionWorkflow
    {
        /// <summary>
        /// Starts a gate inspection for a single farmer's delivery; deliveredBy is kept as free
        /// text alongside the transporter.
        /// </summary>
        GateInspectionDocument CreateForFarmer(Farmer farmer, Transporter transporter,AcquisitionType acquisitionType,AcquisitionPurchaseType purchaseType,string deliveredBy);
        
        /// <summary>
        /// Same as the farmer variant, but the delivery is credited to a cooperative instead of an
        /// individual farmer.
        /// </summary>
        GateInspectionDocument CreateForCoop(Cooperative cooperative, Transporter transporter, AcquisitionType acquisitionType, AcquisitionPurchaseType purchaseType, string deliveredBy);
        
        /// <summary>
        /// Returns the document so calls can be chained; noOfBags is a count of bags, not a weight.
        /// </summary>
        GateInspectionDocument AddCommodityDetails(GateInspectionDocument gateInspectionDocument, CommodityGrade commodityGrade,int noOfBags);

        /// <summary>
        /// The inspection value is passed as a string, so any parsing or range check against the
        /// property is left to the implementation.
        /// </summary>
        GateInspectionDocument AddCommodityInspectionPropertyDetails(GateInspectionDocument gateInspectionDocument, CommodityInspectionPropertyRef inspectionProperty, String value);

        /// <summary>
        /// Per the summary above, a rejected inspection means no weighing should be started for
        /// that batch.
        /// </summary>
        GateInspectionDocument Confirm(GateInspectionDocument gateInspectionDocument, bool accepted);

        void SubmitChanges(GateInspectionDocument gateInspectionDocument, DocumentWorkflowOriginationInfo documentOriginationInfo);
    }
}

/*
 * Builds a gate inspection document for a delivery by a farmer or cooperative and takes it through
 * to saving. A caller creates the document with CreateForFarmer or CreateForCoop, then fills it
 * with AddCommodityDetails and AddCommodityInspectionPropertyDetails, which work only while its
 * status is New. Confirm then checks every required part and records whether the load was accepted
 * or rejected. SubmitChanges comes last: for an accepted document it asks the hub acquisition
 * workflow for a hub acquisition document, stores a reference to it, and saves through the
 * repository. The Add and Confirm methods change the document they receive and return that same
 * object.
 */
using System;
using System.Linq;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Workflow.WorkflowShared;

namespace Solnoto.Core.Workflow.Acquisition
{
    /// <summary>
    /// Holds no document state of its own, only the two collaborators passed to the constructor, so
    /// one instance can serve many documents.
    /// </summary>
    public class GateInspectionWorkflow : IGateInspectionWorkflow
    {
        /// <summary>
        /// Written to only by SubmitChanges.
        /// </summary>
        private readonly IGateInspectionRepository _gateInspectionRepository;
        /// <summary>
        /// Used only on submit, to turn an accepted inspection into a hub acquisition document.
        /// </summary>
        private readonly IHubAcquisitionDocumentWorkflow _hubAcquisitionDocumentWorkflow;

        public GateInspectionWorkflow(IGateInspectionRepository gateInspectionRepository, IHubAcquisitionDocumentWorkflow hubAcquisitionDocumentWorkflow)
        {
            _gateInspectionRepository = gateInspectionRepository;
            _hubAcquisitionDocumentWorkflow = hubAcquisitionDocumentWorkflow;
        }

        /// <summary>
        /// Starts a New document for a farmer once both the farmer's and the transporter's
        /// references pass their checks; a failed check throws a plain Exception before anything is
        /// built.
        /// </summary>
        public GateInspectionDocument CreateForFarmer(Farmer farmer, Transporter transporter, AcquisitionType acquisitionType, AcquisitionPurchaseType purchaseType, string deliveredBy)
        {
            if (!farmer.GetMasterDataRef().IsValid().Item1)
            {
                throw new Exception("Invalid farmer passed to gate inspection document");
            }

            // IsValid returns a bool and message pair; only the bool decides here, and the message
            // is not used.
            Tuple<bool, string> transporterValid = transporter.GetTransporterRef().IsValid();
            if (!transporterValid.Item1)
            {
                throw new Exception("Invalid transporter passed to gate inspection document");
            }

            // Each call gets a fresh id; status New is what lets the Add methods and Confirm
            // accept this document later.
            GateInspectionDocument gateInspectionDocument = new GateInspectionDocument()
            {
                Id = Guid.NewGuid(),
                GateInspectionDocumentStatus = GateInspectionDocumentStatus.New
            };

            // The supplier name comes from farmer.Fullname(), and the supplier type is fixed to
            // Farmer.
            AcquisitionDetails supplierDetails = new AcquisitionDetails(farmer.Fullname(), acquisitionType, purchaseType, SupplierType.Farmer, farmer.Id, deliveredBy);
            gateInspectionDocument.AcquisitionDetails = supplierDetails;
            // The transporter's reference is stored, not the Transporter object itself.
            gateInspectionDocument.Transporter = transporter.GetTransporterRef();
            return gateInspectionDocument;
        }

        /// <summary>
        /// Builds a document for a cooperative supplier, using its name and id with
        /// SupplierType.Cooperative.
        /// </summary>
        public GateInspectionDocument CreateForCoop(Cooperative cooperative, Transporter transporter, AcquisitionType acquisitionType, AcquisitionPurchaseType purchaseType, string deliveredBy)
        {
            GateInspectionDocument gateInspectionDocument = new GateInspectionDocument();
            gateInspectionDocument.Id = Guid.NewGuid();
            AcquisitionDetails supplierDetails = new AcquisitionDetails(cooperative.Name, acquisitionType, purchaseType, SupplierType.Cooperative, cooperative.Id, deliveredBy);
            gateInspectionDocument.AcquisitionDetails = supplierDetails;
            gateInspectionDocument.Transporter = transporter.GetTransporterRef();
            return gateInspectionDocument;
        }

        /// <summary>
        /// Sets the commodity grade and bag count while the document is New; calling it again
        /// replaces the earlier grade and count instead of adding a second set.
        /// </summary>
        public GateInspectionDocument AddCommodityDetails(GateInspectionDocument gateInspectionDocument, CommodityGrade commodityGrade, int noOfBags)
        {
            if (gateInspectionDocument.GateInspectionDocumentStatus != GateInspectionDocumentStatus.New)
            {
                throw new Exception("Cannot add commodity details to a gate inspection document that is already confirmed");
            }

            if (!commodityGrade.GetMasterDataRef().IsValid().Item1)
            {
                throw new Exception("Invalid commodity passed to gate inspection document");
            }

            // Zero or negative counts are refused: noOfBags 0 throws, 1 is accepted.
            if (noOfBags <= 0)
            {
                throw new Exception("Invalid number of bags for inspection document");
            }

            gateInspectionDocument.CommodityGradeRef = commodityGrade.GetMasterDataRef();
            gateInspectionDocument.NumberOfBags = noOfBags;
            return gateInspectionDocument;
        }

        /// <summary>
        /// Appends one inspected value while the document is New; each call adds a new entry with
        /// its own id, so adding the same property twice gives two entries.
        /// </summary>
        public GateInspectionDocument AddCommodityInspectionPropertyDetails(GateInspectionDocument gateInspectionDocument, CommodityInspectionPropertyRef inspectionProperty, string value)
        {
            if (gateInspectionDocument.GateInspectionDocumentStatus != GateInspectionDocumentStatus.New)
            {
                throw new Exception("Cannot add commodity inspection properties to a gate inspection document that is already confirmed");
            }
            if (!inspectionProperty.IsValid().Item1)
            {
                throw new Exception("Invalid inspection property passed to gate inspection document");
            }

            ReceptionGradingInspectionProperties receptionGradingInspectionProperties = new ReceptionGradingInspectionProperties()
            {
                Id = Guid.NewGuid(),
                InspectedValue = value,
                InspectionProperty = inspectionProperty
            };

            gateInspectionDocument.InspectionProperties.Add(receptionGradingInspectionProperties);
            return gateInspectionDocument;
        }

        /// <summary>
        /// Checks the status first, then each required part, and throws on the first one missing;
        /// only when all pass does it set Confirmed and record the outcome.
        /// </summary>
        public GateInspectionDocument Confirm(GateInspectionDocument gateInspectionDocument, bool accepted)
        {
            if (gateInspectionDocument.GateInspectionDocumentStatus != GateInspectionDocumentStatus.New)
            {
                throw new Exception("Cannot confirm gate inspection document that is already confirmed");
            }

            // The checks run in the order supplier, transporter, commodity, bags, properties, so
            // the error message names the first gap in that order.
            if (!gateInspectionDocument.AcquisitionDetails.IsValid().Item1)
            {
                throw new Exception("Please supply supplier details before confirming");
            }

            if (!gateInspectionDocument.Transporter.IsValid().Item1)
            {
                throw new Exception("Please supply transporter details before confirming");
            }

            if (!gateInspectionDocument.CommodityGradeRef.IsValid().Item1)
            {
                throw new Exception("Please supply commodity details before confirming");
            }

            if (gateInspectionDocument.NumberOfBags <= 0)
            {
                throw new Exception("Invalid number of bag details");
            }

            // At least one inspection property is required; a Count of 0 throws.
            if (gateInspectionDocument.InspectionProperties.Count <= 0)
            {
                throw new Exception("Please supply inspection properties before confirming");
            }

            // Once Confirmed, every Add method and a second Confirm call throw on this document.
            gateInspectionDocument.GateInspectionDocumentStatus = GateInspectionDocumentStatus.Confirmed;
            // accepted true gives Accepted and false gives Rejected; SubmitChanges does extra work
            // only for Accepted.
            gateInspectionDocument.InspectionStatus = accepted ? InspectionStatus.Accepted : InspectionStatus.Rejected;
            return gateInspectionDocument;
        }

        /// <summary>
        /// Which branch runs depends only on InspectionStatus.
        /// </summary>
        public void SubmitChanges(GateInspectionDocument gateInspectionDocument, DocumentWorkflowOriginationInfo documentOriginationInfo)
        {
            if (gateInspectionDocument.InspectionStatus == InspectionStatus.Accepted)
            {
                // The hub document is generated before Save, so the saved inspection already
                // carries the reference to it.
                HubAcquisitionDocument hubAcquisitionDocument = CreateHubAcquisitionDocument(gateInspectionDocument, documentOriginationInfo);
                gateInspectionDocument.GeneratedHubAcquisitionDocument = hubAcquisitionDocument.GetDocumentRef();
            }
            // Rejected documents are saved as well, without a generated reference.
            _gateInspectionRepository.Save(gateInspectionDocument);
        }

        /// <summary>
        /// Passes the call straight on to the hub acquisition workflow.
        /// </summary>
        private HubAcquisitionDocument CreateHubAcquisitionDocument(GateInspectionDocument gateInspectionDocument, DocumentWorkflowOriginationInfo documentOriginationInfo)
        {
            return _hubAcquisitionDocumentWorkflow.CreateFromGateInspectionDocument(gateInspectionDocument, documentOriginationInfo);
        }
    }
}

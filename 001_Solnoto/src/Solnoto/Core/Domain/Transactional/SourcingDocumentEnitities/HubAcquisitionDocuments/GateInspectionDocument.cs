/*
 * Holds the record of a gate inspection: transporter, acquisition details, commodity grade, bag
 * count, grading inspection properties, two status fields and a reference to a generated hub
 * acquisition document. The class has no behaviour beyond its constructor. Callers set each field
 * from outside.
 */
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments
{
    public class GateInspectionDocument
    {
        /// <summary>
        /// Starts the inspection property list empty so callers can add to it without a null check.
        /// Stamps CreatedDate once, in UTC, at construction time.
        /// </summary>
        public GateInspectionDocument()
        {
            InspectionProperties = new List<ReceptionGradingInspectionProperties>();
            GeneratedHubAcquisitionDocument = new DocumentRef { Id = Guid.Empty };
            CreatedDate = DateTime.UtcNow;
        }

        public Guid Id { get; set; }

        public DateTime CreatedDate { get; set; }

        public GateInspectionDocumentStatus GateInspectionDocumentStatus { get; set; }

        public InspectionStatus InspectionStatus { get; set; }

        public TransporterRef Transporter { get; set; }

        public AcquisitionDetails AcquisitionDetails { get; set; }

        public CommodityGradeRef CommodityGradeRef { get; set; }

        public int NumberOfBags { get; set; }

        public List<ReceptionGradingInspectionProperties> InspectionProperties { get; set; }

        public DocumentRef GeneratedHubAcquisitionDocument { get; set; }

       
    }
}

/*
 * Builds an inspection properties note from a reception grading document. Header details come from
 * the document, and supplier, commodity, grade and net weight come from its inspection batch. Each
 * inspection property becomes one name and value pair. How the batch is read depends on whether it
 * is an owner batch or a container batch; any other type leaves those fields at their defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities
{
    public class InspectionPropertiesNote
    {
        /// <summary>
        /// The list starts empty, so a note built without the generator never has a null
        /// InspectionProperties; the generator later replaces it with its own list.
        /// </summary>
        public InspectionPropertiesNote()
        {
            InspectionProperties = new List<InspectionPropertyLevels>();
        }
        public string GeneratedOnHub { get; set; }
        public DateTime DocumentDate { get; set; }
        public string AcquisitionSupplierName { get; set; }
        public string InspectedCommodity { get; set; }
        public string InspectedGrade { get; set; }
        public decimal NetWeight { get; set; }
        public string ClerkName { get; set; }
        public string InspectionDocumentReference { get; set; }
        public List<InspectionPropertyLevels> InspectionProperties { get; set; }

        public static InspectionPropertiesNote GenerateFromReceptionGradingDocument(
            ReceptionGradingDocument receptionGradingDocument)
        {
            // Only the New status is rejected, so any other status is accepted.
            if (receptionGradingDocument.Status == ReceptionGradingStatus.New)
            {
                throw new Exception(
                    "Can only generate an inspection property document from a reception grading document that has inspection properties.");
            }
            var inspectionPropertiesNote = new InspectionPropertiesNote();
            inspectionPropertiesNote.GeneratedOnHub = receptionGradingDocument.DocumentIssuerCostCentre.CostCentreName;
            inspectionPropertiesNote.DocumentDate = receptionGradingDocument.DocumentDate;
            inspectionPropertiesNote.ClerkName = receptionGradingDocument.Clerk.Username;
            var owner = receptionGradingDocument.InspectionBatch as OwnerBatch;
            if (owner != null)
            {
                // Each pass overwrites the same fields, so the note shows the last line item's net
                // weight, grade and commodity; with no line items these stay null and 0.
                foreach (var ownerBatchLineItem in owner.LineItems)
                {
                    inspectionPropertiesNote.AcquisitionSupplierName = owner.AcquisitionDetails.Name;
                    inspectionPropertiesNote.NetWeight = ownerBatchLineItem.NetWeight;
                    inspectionPropertiesNote.InspectedGrade = ownerBatchLineItem.Grade.CommodityGradeName;
                    inspectionPropertiesNote.InspectedCommodity = ownerBatchLineItem.Grade.CommodityName;
                }
            }
            var containerBatch = receptionGradingDocument.InspectionBatch as ContainerBatch;
            if (containerBatch != null)
            {
                // Supplier comes from the first line item, and First throws
                // InvalidOperationException on an empty batch; commodity, grade and net weight
                // come from the batch as a whole.
                var firstBacth = containerBatch.LineItems.First();
                inspectionPropertiesNote.AcquisitionSupplierName = firstBacth.AcquisitionDetails.Name;
                inspectionPropertiesNote.InspectedCommodity = containerBatch.Grade.CommodityName;
                inspectionPropertiesNote.InspectedGrade = containerBatch.Grade.CommodityGradeName;
                inspectionPropertiesNote.NetWeight = containerBatch.OverallNetWeight.Value;
            }
            var inspecProperties = new List<InspectionPropertyLevels>();
            // Each property becomes a pair of its property name and its inspected value, in the
            // order the document enumerates them.
            foreach (var properties in receptionGradingDocument.InspectionProperties)
            {
                var inspectionProps = new InspectionPropertyLevels()
                {
                    Type = properties.InspectionProperty.Name,
                    Value = properties.InspectedValue
                };
                inspecProperties.Add(inspectionProps);
            }
            inspectionPropertiesNote.InspectionProperties = inspecProperties;
            return inspectionPropertiesNote;
        }
    }

    /// <summary>
    /// One property row; Value is typed object, so it holds the inspected value whatever its type.
    /// </summary>
    public class InspectionPropertyLevels
    {
        public string Type { get; set; }
        public object Value { get; set; }

    }
}

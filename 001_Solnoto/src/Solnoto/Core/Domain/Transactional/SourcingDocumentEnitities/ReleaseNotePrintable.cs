/*
 * Turns a commodity release document or a commodity transfer document into a printable note with
 * one line item. Each generator copies the issuing hub, date, source stack name and id, vehicle
 * registration and clerk. The transfer note also copies the destination stack, and the release
 * note also copies the owner's master data references. Neither generator checks the document's
 * status, and neither sets the note number or driver fields, so those stay null.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InventoryMovementDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities
{
    public class ReleaseNotePrintable
    {
        /// <summary>
        /// Starting with an empty list lets the generator add its line without creating a list
        /// first.
        /// </summary>
        public ReleaseNotePrintable()
        {
            LineItems = new List<ReleaseLineItems>();
        }
        public string ReleaseNo { get; set; }
        public string DocumentHub { get; set; }
        public DateTime DocumentDate { get; set; }
        public string SourceStack { get; set; }
        public Guid SourceStackId { get; set; }
        public string Transporter { get; set; }
        public string DriverId { get; set; }
        public string DriverName { get; set; }
        public string Clerk { get; set; }
        public List<ReleaseLineItems> LineItems { get; set; }
        /// <summary>
        /// Holds the pair returned by the commodity owner's GetMasterDataRefsForOwners.
        /// </summary>
        public Tuple<MasterDataRef, MasterDataRef > SupplierId { get; set; }

        public static ReleaseNotePrintable GenerateFromReleaseNote(CommodityReleaseDocument releaseDocument)
        {
            var printable = new ReleaseNotePrintable();
            printable.DocumentHub = releaseDocument.DocumentIssuerCostCentre.CostCentreName;
            printable.DocumentDate = releaseDocument.DocumentDate;
            printable.SourceStack = releaseDocument.SourceCostCentre.CostCentreName;
            printable.SourceStackId = releaseDocument.SourceCostCentre.Id;
            printable.Transporter = releaseDocument.Transporter.VehicleRegistrationNo;
            printable.Clerk = releaseDocument.Clerk.Username;
            printable.SupplierId = releaseDocument.CommodityOwner.GetMasterDataRefsForOwners();

            // The whole release becomes one row built from the document's single grade, container
            // count and release weight; the generator adds exactly this one row.
            var line = new ReleaseLineItems()
            {
                Commodity = releaseDocument.CommodityGrade.CommodityName,
                Grade = releaseDocument.CommodityGrade.CommodityGradeName,
                NoOfContainers = releaseDocument.Container.NoContainers,
                NetWeight = releaseDocument.ReleaseWeight.Value,
            };
            printable.LineItems.Add(line);
            return printable;
        }
        public class ReleaseLineItems
        {
            public int NoOfContainers { get; set; }
            public string Commodity { get; set; }
            public string Grade { get; set; }
            public decimal NetWeight { get; set; }
           
        }
    }

    public class TransferNotePrintable
    {
        public TransferNotePrintable()
        {
            LineItems = new List<TransferLineItems>();
        }
        public string TransferNo { get; set; }
        public string DocumentHub { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DestinationStack { get; set; }
        public Guid DestinationStackId { get; set; }
        public string SourceStack { get; set; }
        public Guid SourceStackId { get; set; }
        public string Transporter { get; set; }
        public string DriverId { get; set; }
        public string DriverName { get; set; }
        public string Clerk { get; set; }
        public List<TransferLineItems> LineItems { get; set; }
        /// <summary>
        /// GenerateFromTransferNote does not set this, so it stays null on generated transfer
        /// notes.
        /// </summary>
        public Tuple<MasterDataRef, MasterDataRef> SupplierId { get; set; }

        /// <summary>
        /// Copies both source and destination stacks, by name and id. Every reference is read
        /// without a null check, so a missing cost centre, transporter, clerk, grade or container
        /// throws NullReferenceException.
        /// </summary>
        public static TransferNotePrintable GenerateFromTransferNote(CommodityTransferDocument transferDocument)
        {
            var printable = new TransferNotePrintable();
            printable.DocumentHub = transferDocument.DocumentIssuerCostCentre.CostCentreName;
            printable.DocumentDate = transferDocument.DocumentDate;
            printable.SourceStack = transferDocument.SourceCostCentre.CostCentreName;
            printable.SourceStackId = transferDocument.SourceCostCentre.Id;
            printable.DestinationStack = transferDocument.DestinationCostCentre.CostCentreName;
            printable.DestinationStackId = transferDocument.DestinationCostCentre.Id;
            printable.Transporter = transferDocument.Transporter.VehicleRegistrationNo;
            printable.Clerk = transferDocument.Clerk.Username;
            // One row built from the document's grade, container count and transfer weight.
            var line = new TransferLineItems()
            {
                Commodity = transferDocument.CommodityGrade.CommodityName,
                Grade = transferDocument.CommodityGrade.CommodityGradeName,
                NoOfContainers = transferDocument.Container.NoContainers,
                NetWeight = transferDocument.TransferWeight.Value,
            };
            printable.LineItems.Add(line);
            return printable;
        }
        /// <summary>
        /// Printed row of a transfer note, with the same shape as a release row.
        /// </summary>
        public class TransferLineItems
        {
            public int NoOfContainers { get; set; }
            public string Commodity { get; set; }
            public string Grade { get; set; }
            public decimal NetWeight { get; set; }

        }
    }
}

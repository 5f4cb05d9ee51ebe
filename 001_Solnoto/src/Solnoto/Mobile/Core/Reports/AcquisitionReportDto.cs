/*
 * Builds the data for a printed acquisition receipt from one of three sources: mobile transaction
 * entries, field acquisition documents with their entries, or a FieldAcquisitionData summary. Each
 * Generate overload copies header details from its source, fills the month-to-date figures from
 * the farmer's cumulative totals, and adds one line item per entry or data line. NetTotal and
 * TotalWeight are worked out from the line items on every read, so they always match the list. In
 * the entries overload, UseSomeDetails, taken from isBriteza, changes how the container count is
 * labelled.
 */
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core;
using Garrafen.Core.Reports;
using Garrafen.Core.Reports.Receipts;
using Garrafen.Core.TransactionalOptimisation.FieldAcquisition;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Workflow.Acquisition;
using Newtonsoft.Json;
using System;


using CumulativeMonthlyToDate = Garrafen.Core.CumulativeMonthlyToDate;

namespace Solnoto.Mobile.Core.Reports

{
    /// <summary>
    /// Several fields that Generate fills, such as DocumentDate, NetWeight, GrossWeight and
    /// Signature, come from BaseReportDto.
    /// </summary>
    public class AcquisitionReportDto:BaseReportDto
    {
        public AcquisitionReportDto()
        {
            // Starting with an empty list lets Generate add rows at once and lets NetTotal and
            // TotalWeight sum to zero without a null check.
            LineItems = new List<AcquisitionReportLineItemDto>();
        }
        
        public List<AcquisitionReportLineItemDto> LineItems { get; set; }
        /// <summary>
        /// Summed again on every read; for example, lines costing 120 and 80 give 200.
        /// </summary>
        public decimal NetTotal{ get { return this.LineItems.Sum(dto => dto.TotalCost); } }
        public CommodityUnitOfMeasureType NetWeightUnitOfMeasure { get; set; }
        public decimal MonthToDateKgDelivered { get; set; }


        public bool IsForPurchase { get; set; }
        public bool UseSomeDetails { get; set; }
        public string ContainerNumber { get; set; }
        public decimal TodayWeight { get; set; }
        public decimal MonthToDateKgNet { get; set; }
        public decimal MonthToDateKgRejected { get; set; }
        public DateTime HarvestDate { get; set; }
        /// <summary>
        /// Sum of each line's WeightKilos, which holds a net weight; for example, lines of 12.5 and
        /// 7.5 give 20. TareWeight is set on its own and is not derived from this.
        /// </summary>
        public decimal TotalWeight { get { return this.LineItems.Sum(i => i.WeightKilos); } }
        public decimal TareWeight { get; set; }
        public string FarmerCode { get; set; }
        public string FarmerName { get; set; }
        public string VehicleRegistration { get; set; }
        public string NumberOfContainers { get; set; }

        /// <summary>
        /// Takes header fields from the first entry, sums the weights over all entries, and adds
        /// one line per entry. The list must not be empty, because the first entry is used straight
        /// after FirstOrDefault.
        /// </summary>
        public static AcquisitionReportDto Generate(List<MobileAcquisitionTransactionEntry> entries,
            HubDetails hubDetails, CumulativeMonthlyToDate.FarmerCummulative farmerCummulative, bool isBriteza,decimal daysWeight)
        {
            AcquisitionReportDto report = new AcquisitionReportDto();
            var entry = entries.FirstOrDefault();
           
            report.UseSomeDetails = isBriteza;
            report.DocumentDate = entry.HarvestDate;
            report.TransactionNumber = entry.DocumentRef;
            var dateTime = entries.FirstOrDefault();
            if (dateTime !=null)
            report.TimeStamp = dateTime.DateLastUpdated;
           
            report.FactoryName = hubDetails.Name;

            report.CompanyName = hubDetails.CompanyName;

            report.CentreName = entry.Centre?.Name;
            var clerk = entries.FirstOrDefault();
            if(clerk != null)
            report.PurchasingClerk =clerk.PurchasingClerk.Name;
            // Falls back to the cooperative name when the entry has no farmer; if there is
            // neither, the name is null.
            report.FarmerName = entry.Farmer?.FullName ?? entry.Cooperative?.Name;
            report.FarmerCode = $"{entries.FirstOrDefault().Farmer?.Code}";
            // Replaces the TimeStamp taken from DateLastUpdated above, so the receipt shows the
            // current local time.
            report.TimeStamp = DateTime.Now;
            report.NetWeight = entries.Sum(e => e.NetWeight);
            report.TareWeight = entries.Sum(e => e.TareWeight);
            report.GrossWeight = entries.Sum(e => e.Weight);
            report.NetWeightUnitOfMeasure = CommodityUnitOfMeasureType.Kilos;
            report.MonthToDateKgDelivered = farmerCummulative.DeliveredWeight;
            report.MonthToDateKgRejected = farmerCummulative.RejectedWeight;
            report.MonthToDateKgNet = farmerCummulative.NetWeight;

            // With UseSomeDetails the count is labelled as bags, otherwise as containers; for
            // example, 3 entries give " Bags: 3" or "Containers:3".
            report.NumberOfContainers = report.UseSomeDetails
                ? $" Bags: {entries.Count}"
                : $"Containers:{entries.Count}";

           
            report.TodayWeight = daysWeight;
            report.Signature = "";
            entries.ForEach(entry =>
            {
                // A HarvestDate still at default(DateTime) counts as unset, so the first entry's
                // harvest date is the one kept.
                if (report.HarvestDate == new DateTime())
                {
                    report.HarvestDate = entry.HarvestDate;
                }
                var lineIten = new AcquisitionReportLineItemDto(entry);

                report.LineItems.Add(lineIten);

            });
            return report;
        }

      

        /// <summary>
        /// Each document writes over the same header fields, so the last document in the list
        /// supplies the final header values, while line items build up across all documents.
        /// </summary>
        public static AcquisitionReportDto Generate(List<FieldAcquisitionDocument> documents, List<MobileAcquisitionTransactionEntry> entries, string companyName, CumulativeMonthlyToDate.FarmerCummulative farmerCummulative, bool isBriteza)
        {
            AcquisitionReportDto report = new AcquisitionReportDto();
            documents.ForEach(document =>
            {
                var details = document.CommodityBatches;
                report.UseSomeDetails = isBriteza;
                report.DocumentDate = document.DocumentDate;
                report.TimeStamp = entries.FirstOrDefault().DateLastUpdated;
                report.CompanyName = companyName;
                report.FactoryName = entries.FirstOrDefault().PurchasingClerk.ParentCostCentreName;
                report.CentreName = document.CentreRef.Name;
                report.PurchasingClerk = document.AcquisitionCostCentre.CostCentreName;
                report.FarmerName = document.AcquisitionDetails.Name;
                report.FarmerCode =$"{ entries.FirstOrDefault().Farmer.Code}";
                report.GrossWeight = document.GrossWeight().Value;
                // Tare is gross minus net; for example, 105 kg gross and 100 kg net give 5.
                report.TareWeight = document.GrossWeight().Value - document.NetWeight().Value;
                report.NetWeight = document.NetWeight().Value;
                report.NetWeightUnitOfMeasure = document.NetWeight().UnitOfMeasure;
                report.MonthToDateKgDelivered = farmerCummulative.DeliveredWeight;
                report.MonthToDateKgRejected = farmerCummulative.RejectedWeight;
                report.MonthToDateKgNet = farmerCummulative.NetWeight;
                report.TransactionNumber = entries.FirstOrDefault().DocumentRef;
                report.NumberOfContainers = string.Empty;
                report.Signature = "";
                // Entries are matched to a document by ServerFieldAcquisitionDocumentId; an entry
                // that matches no document gets no line.
                entries.Where(i => i.ServerFieldAcquisitionDocumentId == document.Id).ToList().ForEach(entry =>
                {
                    if (report.HarvestDate == new DateTime())
                    {
                        report.HarvestDate = entry.HarvestDate;
                    }
                    var lineItem = new AcquisitionReportLineItemDto(entry);
                   
                    report.LineItems.Add(lineItem);
                });
            });
            return report;
        }

        /// <summary>
        /// Every header field comes from data, the weights are sums over its line items, and
        /// DateCreated serves as the document date, the timestamp and the harvest date.
        /// </summary>
        public static AcquisitionReportDto Generate(FieldAcquisitionData data, string companyName,
            CumulativeMonthlyToDate.FarmerCummulative farmerCummulative, bool isBriteza,decimal daysWEight)
        {
            AcquisitionReportDto report = new AcquisitionReportDto();
            
            report.UseSomeDetails = isBriteza;
            report.DocumentDate = data.DateCreated;
            report.TimeStamp = data.DateCreated;
            report.CompanyName = companyName;
            report.FactoryName = data.HubName;
            report.CentreName = data.CentreName;
            report.PurchasingClerk = data.PurchasingClerkName;
            report.FarmerName = data.FarmerName;
            report.FarmerCode = $"{data.FarmerCode}";
            report.GrossWeight =data.LineItems.Sum(i => i.GrossWeight);
            report.TareWeight = data.LineItems.Sum(i => i.Tareweight);
            report.NetWeight = data.LineItems.Sum(i => i.NetWeight);
            report.MonthToDateKgDelivered = farmerCummulative.DeliveredWeight;
            report.MonthToDateKgRejected = farmerCummulative.RejectedWeight;
            report.MonthToDateKgNet = farmerCummulative.NetWeight;

            report.TransactionNumber = data.TransactionReference;
            report.NumberOfContainers = string.Empty;
            report.TodayWeight = daysWEight;
            report.Signature = "";
            report.HarvestDate = data.DateCreated;
           
            // One report line per data line, each starting from the commodity details shared by
            // all of data.
            foreach (FieldAcquisitionDataLineItem lineItem in data.LineItems)
            {
                var lineIten = new AcquisitionReportLineItemDto(data);
              

                // The container number is the item's zero-based position found by IndexOf; for
                // example, three lines give 0, 1 and 2.
                lineIten.ContainerNo = data.LineItems.IndexOf(lineItem).ToString();
                // Only the net weight is copied to each line; price and cost stay at their
                // defaults, so NetTotal is 0 for this source.
                lineIten.WeightKilos = lineItem.NetWeight;
                report.LineItems.Add(lineIten);
            }

            return report;
        }


        /// <summary>
        /// One receipt row, built from a mobile entry with price and cost, or from summary data
        /// with only the commodity and reference set.
        /// </summary>
        public class AcquisitionReportLineItemDto
        {
            public AcquisitionReportLineItemDto(MobileAcquisitionTransactionEntry entry)
            {
                CommodityName = entry.Commodity.Name;
                Grade = entry.CommodityGrade.Description;
                ContainerNo = entry.ContainerNumber;
                WeightKilos = entry.NetWeight;
                TransactionNumber = entry.DocumentRef;
                // For example, a net weight of 50 at a price of 20 reads " 50 X 20" and costs
                // 1000.
                PriceDecription = $" {entry.NetWeight} X {entry.CommodityGrade.Price}";
                TotalCost = entry.NetWeight * entry.CommodityGrade.Price;
            }

            public AcquisitionReportLineItemDto(FieldAcquisitionData data)
            {
                CommodityName = data.CommodityName;
                Grade = data.CommodityGradeName;
                
                TransactionNumber = data.TransactionReference;

            }
            public string CommodityName { get; set; }
            public string Grade { get; set; }
            public string ContainerNo { get; set; }
            public int NoOfContainers { get; set; }
            public string TransactionNumber { get; set; }
            public string PriceDecription { get; set; }
            public decimal TotalCost { get; set; }
            public decimal WeightKilos { get; set; }

        }
    }
}

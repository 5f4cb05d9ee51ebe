/*
 * Builds the printable loading report for a vehicle from field acquisition documents. Header
 * fields come from the documents and the hub details. Every line item of every field acquisition
 * batch becomes one container row, holding its net weight and a gross weight that adds the
 * container's tare. TotalWeight and TareWeight are derived on read, from those rows and from the
 * document totals.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using System.Linq;
using Garrafen.Core.Reports.Receipts;

namespace Garrafen.Core.Reports.LoadVehicleReports
{
    public class LaodVehicleReportDto : BaseReportDto
    {
        public LaodVehicleReportDto()
        {
            LoadingLineItem = new List<VehicleLineItem>();
        }
        public List<VehicleLineItem> LoadingLineItem { get; set; }
        public string DriverName { get; set; }
        public bool IsReprint { get; set; }
        public string VehicleRegistration { get; set; }
        /// <summary>
        /// Sum of the line net weights; for example, rows of 50 and 30 give 80, and no rows give 0.
        /// </summary>
        public decimal TotalWeight { get { return LoadingLineItem.Sum(item => item.NetWeight); } }
        /// <summary>
        /// Uses the document-level GrossWeight and NetWeight inherited from the base report, not
        /// the line items.
        /// </summary>
        public decimal TareWeight { get { return GrossWeight-NetWeight; } }    
        public static LaodVehicleReportDto GenerateforVehicleLoading(List<FieldAcquisitionDocument> documents, string vehicleReg, string DocRef, HubDetails hubDetails,string diverName,bool isReprint ,bool isBriteza)
        {
            var report = new LaodVehicleReportDto();

            // Each document overwrites the same header fields, so the last document's date,
            // centre, clerk and weights are what remain. Line items accumulate across all
            // documents, and an empty list leaves the header unset.
            documents.ForEach(document =>
                {
                    
                    var batches = document.CommodityBatches;
                    report.DocumentDate = document.DocumentDate;
                    report.TransactionNumber = DocRef;
                    report.TimeStamp = DateTime.Now;
                    report.FactoryName = hubDetails.Name;
                    report.CompanyName = hubDetails.CompanyName;
                    report.CentreName = document.CentreRef.Name;
                    report.PurchasingClerk = document.AcquisitionCostCentre.CostCentreName;
                    report.DriverName = diverName;
                    report.IsReprint = isReprint;
                    // A missing document weight is reported as 0.
                    report.GrossWeight = document.GrossWeight() == null ? 0 : document.GrossWeight().Value;
                    report.NetWeight = document.NetWeight() == null ? 0 : document.NetWeight().Value;
                    report.IsBriteza = isBriteza;

                    report.Signature = "";
                    report.VehicleRegistration = vehicleReg;
                    foreach (var batch in batches)
                    {
                        var fieldAcquisitionBatch = batch as FieldAcquisitionBatch;
                        var test = (from i in fieldAcquisitionBatch.LineItems select new { i.ContainerInfo,i.Grade ,i.NetWeight });
                        foreach (var line in test)
                        {
                            // FarmerName is filled with the container number. For example, a net
                            // of 50 with a container tare of 1.5 gives a gross of 51.5.
                            VehicleLineItem item = new VehicleLineItem {

                                FarmerName =  line.ContainerInfo.ContainerNo,
                                GrossWeight = line.NetWeight.Value +  line.ContainerInfo.ContainerTareValueKilos,
                               NetWeight = line.NetWeight.Value,
                                Containernumber =line.ContainerInfo.ContainerNo
                            };
                            report.LoadingLineItem.Add(item);
                        }
                       
                    }
                });
            return report;
        }

    }
}

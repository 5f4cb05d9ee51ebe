/*
 * Builds the unloading report for a vehicle from its unloading summaries, reusing the load
 * report's header fields and attaching the full unloading list.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Garrafen.Core.Reports.Receipts;
using Garrafen.Core.LoadVehicle;

namespace Garrafen.Core.Reports.LoadVehicleReports
{
    public class UnloadVehicleReportDto : LaodVehicleReportDto
    {

        public string CommodityName { get; set; }
        public string CommodityGrade { get; set; }
        public List<UnloadingSummary> Unloadings { get; set; }


        public static UnloadVehicleReportDto GenerateforVehicleUnLoading(List<UnloadingSummary> unloadings, string vehicleReg, string DocRef, HubDetails hubDetails, string purchasingClerkName)
        {
            var report = new UnloadVehicleReportDto();

            // Every unloading overwrites the same fields, so the commodity, grade and net weight
            // shown are those of the last entry. An empty list leaves them unset.
            unloadings.ForEach(unl =>
                {
                    // DocumentDate is UTC shifted by a fixed three hours, independent of the
                    // device time zone, while TimeStamp uses local time.
                    report.DocumentDate = DateTime.UtcNow.AddHours(3);
                    report.TransactionNumber = DocRef;
                    report.TimeStamp = DateTime.Now;
                    report.FactoryName = hubDetails.Name;
                    report.CompanyName = hubDetails.CompanyName;
                    report.CommodityGrade = unl.CommodityGrade;
                    report.PurchasingClerk = purchasingClerkName;
                    report.NetWeight = unl.UnloadedWeight;
                    report.CommodityName = unl.CommodityName;
                    report.Signature = "";
                    report.VehicleRegistration = vehicleReg;
                });

            report.Unloadings = unloadings;
            return report;
        }
    }
}

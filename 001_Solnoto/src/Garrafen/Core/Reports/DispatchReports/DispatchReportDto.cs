/*
 * DispatchItem is one loaded container. GenerateForDispatchVehicle turns LoadingSummary entries
 * into these items and fills the header from the hub details and the first loading. It sums the
 * items' net weight, and WeightAfterUnloading subtracts the unloaded weights from that sum.
 */
using Garrafen.Core.LoadVehicle;
using Garrafen.Core.Reports.Receipts;
using System.Collections.Generic;
using System.Linq;

namespace Garrafen.Core.Reports.DispatchReports
{
    public class DispatchItem
    {
        public string ContainerNumber { get; set; }
        public string CenterName { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal NetWeight
        {
            get
            {
                // Net = Gross − Tare; for example Gross 42 and Tare 2 give 40.
                return GrossWeight - TareWeight;
            }
        }
        public decimal TareWeight { get; set; }
    }
    public class DispatchReportDto : BaseReportDto
    {
        public DispatchReportDto()
        {
            this.ListLoadedVehicleContent = new List<DispatchItem>();
        }

        

        public List<DispatchItem> ListLoadedVehicleContent { get; set; }

        public string ContainerNumber { get; set; }
        public string VehicleRegistrationNumber { get; set; }
        public List<UnloadingSummary> Unloadings { get; set; }
        
        public bool IsBriteza { get; set; }
        public decimal NumberOfContainers { get; set; }
        /// <summary>
        /// Requires Unloadings to be set. For example, NetWeight 500 with unloadings of 120 and 30
        /// gives 350.
        /// </summary>
        public decimal WeightAfterUnloading { get { return NetWeight - Unloadings.Sum(s => s.UnloadedWeight); } }
        public string Centre { get; set; }

        


        /// <summary>
        /// documents must hold at least one entry, because the header fields read FirstOrDefault()
        /// without a null check.
        /// </summary>
        public static DispatchReportDto GenerateForDispatchVehicle(List<LoadingSummary> documents, HubDetails hubdetails, List<UnloadingSummary> unloadings, bool isBriteza)
        {
            var report = new DispatchReportDto();

            report.IsBriteza = isBriteza;

            documents.ForEach(i =>
            {
                // Gross is rebuilt as Totalweight + Tare, so the item's NetWeight equals
                // Totalweight; for example Totalweight 40 and Tare 2 give Gross 42 and Net 40.
                var dispatchItem = new DispatchItem { TareWeight = i.Tare, CenterName = i.CenterName, GrossWeight = i.Totalweight + i.Tare, ContainerNumber = i.ContainerNo };

                report.ListLoadedVehicleContent.Add(dispatchItem);

            });
            // One container per loading entry.
            report.NumberOfContainers = documents.Count;
            
            report.Unloadings = unloadings;
            report.CompanyName = hubdetails.CompanyName;
            report.FactoryName = hubdetails.Name;
            report.TransactionNumber = documents.FirstOrDefault().TransactionNumber;
            report.TimeStamp = documents.FirstOrDefault().TimeStamp;
            report.PurchasingClerk = documents.FirstOrDefault().PurchasingClerk;
            // Sum of the containers' nets, before any unloading is taken off.
            report.NetWeight = report.ListLoadedVehicleContent.Sum(summary => summary.NetWeight);
            report.VehicleRegistrationNumber = documents.FirstOrDefault().TransporterRegistrationNumber;
            return report;

        }


    }
}

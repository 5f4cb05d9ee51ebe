/*
 * Holds one dispatch's loading and unloading summaries as JSON text, along with route,
 * transporter, time and net weight. Each list property parses its string again on every read.
 */
using Garrafen.Core.LoadVehicle;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Garrafen.Core.Reports.DispatchReports
{
    public class AgregateDispatchSummary
    {
        public string LoadingSummary { get; set; }
        public string UnloadingSummary { get; set; }

        /// <summary>
        /// Each read returns a newly parsed list, so changes made to a returned list are not kept
        /// in LoadingSummary.
        /// </summary>
        public List<LoadingSummary> LoadingsSummaryList { get { return JsonConvert.DeserializeObject<List<LoadingSummary>>(this.LoadingSummary); } }

        public List<UnloadingSummary> UnloadingSummaryList { get { return JsonConvert.DeserializeObject<List<UnloadingSummary>>(this.UnloadingSummary); } }
        public string TransactionNumber { get; set; }
        public Guid RouteId { get; set; }
        public string RouteName { get; set; }
        public DateTime TimeStamp { get; set; }
        public decimal NetWeight { get; set; }
        public Guid TransporterId { get; set; }



    }
}

/*
 * Holds a centre's acquisition entries. When Date is not the default, the farmers report shows
 * only the entries from that calendar day.
 */
using System;
using System.Collections.Generic;
using Garrafen.Core;

namespace Garrafen.Mobile.Reports.Base.Centres
{
    public class CentreReport
    {
        public Guid Id { get; set; }

        public decimal Count { get; set; }

        public DateTime Date { get; set; }

        public Guid CentreId { get; set; }

        public List<MobileAcquisitionTransactionEntry> AquisitionEntries { get; set; } 
    }
}

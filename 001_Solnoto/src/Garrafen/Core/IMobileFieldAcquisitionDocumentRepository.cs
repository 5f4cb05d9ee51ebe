/*
 * Holds the purchase weighings kept on the handheld; the summary screen saves each weighing here
 * and reads a farmer's local weight totals since a date for its receipt.
 */
using System;
using System.Collections.Generic;

namespace Garrafen.Core
{
    /// <summary>
    /// The purchases kept on the handheld.
    /// </summary>
    public interface IMobileFieldAcquisitionDocumentRepository
    {
        Guid Save(MobileAcquisitionTransactionEntry entity);

        IEnumerable<MobileAcquisitionTransactionEntry> GetAll();

        bool IsRouteDispatched(Guid id);

        string GoToFragment(Guid id);

        decimal GetLocalWeightCummulation(DateTime date, Guid id);
    }
}

/*
 * Wraps lists of acquisition details or of purchase transaction entries in single objects, each
 * keeping the list reference it was given. Also defines an exception that carries only a message,
 * for route purchase validation.
 */
using System.Collections.Generic;
using Garrafen.Core.VehicleLoadingUnloading;

namespace Garrafen.Core.FieldAcquisition
{
    /// <summary>
    /// Holds the caller's list itself, so later changes to that list show through this wrapper.
    /// </summary>
    public class AqusitionsListWrapper
    {
        public AqusitionsListWrapper(List<FieldAquistionDetails> mobileAcquisitionTransactionWrap)
        {
            MobileAcquisitionTransactionWrap = mobileAcquisitionTransactionWrap;
        }

        public List<FieldAquistionDetails> MobileAcquisitionTransactionWrap { get; set; }
    }
    public class AqusitionsPurchaseWrapper
    {
        public AqusitionsPurchaseWrapper(List<MobileAcquisitionTransactionEntry> mobileAcquisitionTransactionWrap)
        {
            MobileAcquisitionTransactionWrap = mobileAcquisitionTransactionWrap;
        }

        public List<MobileAcquisitionTransactionEntry> MobileAcquisitionTransactionWrap { get; set; }
    }

    public class RoutePurchaseValidationException : System.Exception
    {
        public RoutePurchaseValidationException(string message)
            : base(message)
        {

        }
    }
}

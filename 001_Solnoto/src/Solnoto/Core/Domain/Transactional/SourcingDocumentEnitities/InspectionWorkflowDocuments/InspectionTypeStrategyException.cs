/*
 * Exception that carries an InspectionType alongside its message, so a handler can read which
 * inspection type was involved.
 */
using System;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments
{
    public class InspectionTypeStrategyException : Exception
    {
        public InspectionTypeStrategyException(string message,InspectionType inspectionType)
            :base(message)
        {
            InspectionType = inspectionType;
        }

        public InspectionType InspectionType { get; set; }
    }
}

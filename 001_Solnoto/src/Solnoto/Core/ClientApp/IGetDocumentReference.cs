/*
 * Builds document reference strings either from an order reference or from salesman and outlet
 * ids.
 */
using System;

namespace Solnoto.Core.ClientApp
{
    public interface IGetDocumentReference
    {
        string GetDocReference(string docType, string orderRef);
        string GetDocReference(string docType, Guid salesmanId, Guid outletId);
    }
}

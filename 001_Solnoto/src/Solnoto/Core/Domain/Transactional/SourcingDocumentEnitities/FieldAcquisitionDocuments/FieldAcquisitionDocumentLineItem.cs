/*
 * Line item of a field acquisition document, pairing its own id with a commodity batch reference.
 */
using System;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments
{
    public class FieldAcquisitionDocumentLineItem
    {
        public Guid Id { get; set; }

        public CommodityBatchRef BatchReference { get; set; }
    }
}

/*
 * Holds one vehicle loading document entry: its identifier and a reference to the commodity batch
 * loaded.
 */
using System;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading
{
    public class VehicleLoadingDocumentLineItem
    {
        public Guid Id { get; set; }
        public CommodityBatchRef BatchReference {get; set; }
    }
}

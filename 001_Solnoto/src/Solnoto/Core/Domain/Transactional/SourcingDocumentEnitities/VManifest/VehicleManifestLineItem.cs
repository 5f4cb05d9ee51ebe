/*
 * Holds one manifest entry: its own identifier and a reference to the commodity batch it carries.
 */
using System;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;


namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest
{
    public class VehicleManifestLineItem
    {
        public Guid Id { get; set; }
        public CommodityBatchRef BatchReference {get; set; }
    }
}

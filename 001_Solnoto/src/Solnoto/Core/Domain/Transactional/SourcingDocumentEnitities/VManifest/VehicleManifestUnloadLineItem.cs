/*
 * Holds one unloading entry for a manifest: its identifier, the commodity grade reference and the
 * weight unloaded for it.
 */
using System;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;


namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest
{
    public class VehicleManifestUnloadLineItem
    {
        public Guid Id { get; set; }
        public CommodityGradeRef Commodity { get; set; }
        public CommodityUnitOfMeasure UnloadWeight {get; set; }
    }
}

/*
 * Pairs a line Id with a reference to a commodity batch, with no behaviour of its own.
 */
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using System;

namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments
{
    public class HubAcquisitionDocumentLineItem
    {
        public Guid Id { get; set; }

        public CommodityBatchRef BatchReference { get; set; }
    }
}

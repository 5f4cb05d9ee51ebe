/*
 * Holds a commodity id, a commodity grade id and an acquisition type as plain settable properties.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using System;

namespace Garrafen.Mobile.FieldAcquisition
{
   public class SingleCommodity
   {
        public Guid CommodityId { get; set; }

        public Guid CommoditygradeId { get; set; }

        public AcquisitionType AcquisitionType { get; set; }
    }
}

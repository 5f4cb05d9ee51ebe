using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Repository.Master.SettingsRepositories;

namespace Solnoto.Core.Helpers
{
    public static class AcquisitionDetailsExtensions
    {
        /// <summary>
        /// Who owns commodity once it is graded: bought commodity belongs to the producer, while
        /// commodity stored on behalf of a supplier stays with that farmer or cooperative.
        /// </summary>
        public static CommodityInventoryOwnership ToCommodityOwner(this AcquisitionDetails details, CostCentreRef producer, ISettingsRepository settings)
        {
            if (details.AcquisitionType == AcquisitionType.Purchase)
            {
                return new CommodityInventoryOwnership(producer.Id, CommodityInventoryOwnershipType.OwnedByProducer);
            }
            var ownershipType = details.SupplierType == SupplierType.Cooperative
                ? CommodityInventoryOwnershipType.OwnedByCoop
                : CommodityInventoryOwnershipType.OwnedByFarmer;
            return new CommodityInventoryOwnership(details.SupplierId, ownershipType);
        }
    }
}

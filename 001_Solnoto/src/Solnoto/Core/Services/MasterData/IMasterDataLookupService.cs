/*
 * Resolves a MasterDataRef, or the supplier named in AcquisitionDetails, into a MasterEntity
 * wrapper typed by that reference. Transporters come back as a plain Transporter rather than a
 * wrapper. VoidMasterDataCache discards whatever the implementation holds between lookups.
 */
using Solnoto.Core.ClientApp.CommandResults;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.Services.MasterData
{
    public interface IMasterDataLookupService
    {
        MasterEntity<T> GetEntity<T>(T masterDataRef) where T : MasterDataRef;
        void VoidMasterDataCache();
        MasterEntity<T> GetSupplier<T>(AcquisitionDetails acquisitionDetails) where T : MasterDataRef;
        Transporter GetTransporter(TransporterRef masterDataRef);
    }
}

/*
 * Declares the read side for vehicle unloading documents: lookup by id and by transporter.
 */
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IVehicleUnloadingDocumentRepository
    {
        VehicleUnloadingDocument GetById(Guid docId);

        /// <summary>
        /// Returns every unloading document for one TransporterRef as a list.
        /// </summary>
        List<VehicleUnloadingDocument> GetByTransporter(TransporterRef transporterRef);
    }
}

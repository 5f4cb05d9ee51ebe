/*
 * Declares the read side for vehicle loading documents: lookup by id, by transporter, and all
 * documents grouped.
 */
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solnoto.Core.Repository.Transactional
{
    public interface IVehicleLoadingDocumentRepository
    {
        VehicleLoadingDocument GetById(Guid id);

        List<VehicleLoadingDocument> GetByTransporter(TransporterRef transporter);

        /// <summary>
        /// Each element is an IGrouping whose Key is a TransporterRef and whose items are that
        /// transporter's documents.
        /// </summary>
        List<IGrouping<TransporterRef, VehicleLoadingDocument>> GetAll();
    }
}

/*
 * Satisfies the server vehicle loading repository interface on the device, but each member throws
 * NotImplementedException, so nothing is read or returned. VehicleLoadingModule registers it for
 * IVehicleLoadingDocumentRepository, so resolving the interface succeeds, but any call fails at
 * run time.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.Repository.Transactional;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using System.Linq;

namespace Garrafen.Core
{
    public class StubbedOutServerVehicleLoadingDocumentRepository :IVehicleLoadingDocumentRepository
    {

        public VehicleLoadingDocument GetById(Guid id)
        {
            throw new NotImplementedException();
        }

        public List<VehicleLoadingDocument> GetByTransporter(TransporterRef transporter)
        {
            throw new NotImplementedException();
        }

        public List<IGrouping<TransporterRef, VehicleLoadingDocument>> GetAll()
        {
            throw new NotImplementedException();
        }

    }
}

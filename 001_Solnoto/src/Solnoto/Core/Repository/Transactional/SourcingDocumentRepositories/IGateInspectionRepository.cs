/*
 * Declares storage for gate inspection documents, joining Save with reads by id, by the parent hub
 * acquisition document, and of all documents.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.HubAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IGateInspectionRepository
    {
        void Save(GateInspectionDocument gateInspectionDocument);

        /// <summary>
        /// Resolves a single gate inspection from a hub acquisition DocumentRef.
        /// </summary>
        GateInspectionDocument GetFromHubAcquisitionDocument( DocumentRef hubAcquisitionDocument);

        GateInspectionDocument GetById(Guid id);

        List<GateInspectionDocument> GetAll();
    }
}

using System;
using System.Collections.Generic;
using Garrafen.Mobile.Envelopes;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Repository;
using Solnoto.Core.Utility.Validation;

namespace Garrafen.Mobile.Core.Envelopes
{
    /// <summary>
    /// Save and the status calls below take a document id; GetByDocumentId finds the envelope for
    /// one document.
    /// </summary>
    public interface IMobileCommandEnvelopeRepository: IRepositoryMaster<MobileCommandEnvelope>, IValidation<MobileCommandEnvelope>
    {
        Guid Save(MobileCommandEnvelope entity);
        List<MobileCommandEnvelope> GetNextOutgoingBatch();
        void Delete(MobileCommandEnvelope MobileCommandEnvelope);
        void MarkAsFailed(Guid documentId, string errorMessage);
        void UpdateToPending(Guid parentDoucmentGuid);
        void UpdateAllEnvelopesWithErrorToPending();
        MobileCommandEnvelope GetByDocumentId(Guid documentId);
        void MarkAsSent(Guid documentId);
        void UpdateToReadyForDelete(Guid documentId);
        IEnumerable<MobileCommandEnvelope> GetAllReadyForDelete();
    }
}

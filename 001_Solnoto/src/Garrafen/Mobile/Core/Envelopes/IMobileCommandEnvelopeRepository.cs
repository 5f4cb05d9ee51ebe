using System;
using System.Collections.Generic;
using Garrafen.Mobile.Envelopes;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Repository;
using Solnoto.Core.Utility.Validation;

namespace Garrafen.Mobile.Core.Envelopes
{
    /// <summary>
    /// MarkAsFailed, UpdateToPending and MarkAsSent take the envelope's own id, whatever their
    /// parameters are called; UpdateToReadyForDelete marks every envelope of one document, and
    /// GetByDocumentId finds the envelope for one document.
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

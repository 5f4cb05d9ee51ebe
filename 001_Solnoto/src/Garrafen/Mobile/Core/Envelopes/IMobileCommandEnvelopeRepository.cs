using System;
using System.Collections.Generic;
using Garrafen.Mobile.Envelopes;
using Solnoto.Core.Domain.Master.CentreEntity;
using Solnoto.Core.Repository;
using Solnoto.Core.Utility.Validation;

namespace Garrafen.Mobile.Core.Envelopes
{
    /// <summary>
    /// MarkAsFailed, UpdateToPending and MarkAsSent take the envelope's own id;
    /// UpdateToReadyForDelete marks every envelope of one document, and GetByDocumentId finds the
    /// envelope for one document.
    /// </summary>
    public interface IMobileCommandEnvelopeRepository: IRepositoryMaster<MobileCommandEnvelope>, IValidation<MobileCommandEnvelope>
    {
        Guid Save(MobileCommandEnvelope entity);
        List<MobileCommandEnvelope> GetNextOutgoingBatch();
        void Delete(MobileCommandEnvelope MobileCommandEnvelope);
        void MarkAsFailed(Guid id, string errorMessage);
        void UpdateToPending(Guid id);
        void UpdateAllEnvelopesWithErrorToPending();
        MobileCommandEnvelope GetByDocumentId(Guid documentId);
        void MarkAsSent(Guid id);
        void UpdateToReadyForDelete(Guid documentId);
        IEnumerable<MobileCommandEnvelope> GetAllReadyForDelete();
    }
}

/*
 * Declares the write side for reception grading documents, with one Save call.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.ReceptionGrading;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IReceptionGradingDocumentCommandHandlerData
    {
        void Save(ReceptionGradingDocument document);
    }
}

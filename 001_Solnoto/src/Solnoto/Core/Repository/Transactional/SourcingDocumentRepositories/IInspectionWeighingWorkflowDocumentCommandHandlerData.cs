/*
 * Declares the write side for inspection-weighing workflow documents, with one Save overload for
 * each of the four document kinds.
 */
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.InspectionWorkflowDocuments;

namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public interface IInspectionWeighingWorkflowDocumentCommandHandlerData
    {
        /// <summary>
        /// The overload is picked at compile time from the argument's static type, so a document
        /// held as a base type needs a cast first.
        /// </summary>
        void Save(FieldInspectionWeighingWorkflowDocument document);

        void Save(WeighbridgeInspectionWeighingWorkflowDocument document);

        void Save(BatchInspectionWeighingWorkflowDocument document);

        void Save(FlatbedInspectionWeighingWorkflowDocument document);
    }
}

/*
 * A class with no members, so it holds no data or behaviour.
 */
namespace Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories
{
    public class GenericSourcingDocument
    {
    }
}

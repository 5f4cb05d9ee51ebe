/*
 * Printable kinds have values 1, 2, 4, 6 and 7, so the default 0 matches none of them.
 */
namespace Solnoto.Core.Domain.Transactional
{
    public enum PrintableDocumentType
    {
        WeighTicket = 1,
        Grn = 2,
        InspectionDocument = 4,
        TransferNote = 6,
        ReleaseNote = 7
    }
}

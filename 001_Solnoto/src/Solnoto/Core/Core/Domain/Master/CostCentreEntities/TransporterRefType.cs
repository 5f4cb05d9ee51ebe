/*
 * A transporter reference is either a lookup (1) or free text (2).
 */
namespace Solnoto.Core.Core.Domain.Master.CostCentreEntities
{
    public enum TransporterRefType
    {
        Lookup = 1,
        FreeText = 2
    }
}

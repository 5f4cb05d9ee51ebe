/*
 * Contact ranks with None at 0, which is also the default value.
 */
namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    public enum ContactClassification
    {
        None = 0,
        PrimaryContact = 1,
        SecondaryContact = 2
    }
}

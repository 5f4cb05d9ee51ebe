/*
 * Inspection parameters are either numeric (0, the default) or text (1).
 */
namespace Solnoto.Core.Domain.Master
{
    public enum InspectionParameterType
    {
        Numeric = 0,
        Text = 1
    }
}

using Solnoto.Core.Domain.Master.CentreEntity;

namespace Solnoto.Core.Domain.Master.MDValueTypes
{
    /// <summary>
    /// A centre where a cooperative buys.
    /// </summary>
    public class CooperativeCentre
    {
        public CentreRef Centre { get; set; }
    }
}

using System;

namespace Solnoto.Core.Domain.Master
{
    /// <summary>
    /// Links two master-data entities, such as a route and a centre.
    /// </summary>
    public class MasterDataAllocation
    {
        public Guid Id { get; set; }
    }
}

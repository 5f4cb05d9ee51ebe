/*
 * Holds only a Guid Id and has no other state or behaviour.
 */
using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    public class Region
    {
        public Guid Id { get; set; }
    }
}

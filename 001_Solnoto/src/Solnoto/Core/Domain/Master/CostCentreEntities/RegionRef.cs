/*
 * Pairs a region Id with its name; it is compared by reference only.
 */
using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    public class RegionRef
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}

/*
 * A contact known only by its Guid Id; CostCentre keeps a list of them.
 */
using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    public class Contact
    {
        public Guid Id { get; set; }
    }
}

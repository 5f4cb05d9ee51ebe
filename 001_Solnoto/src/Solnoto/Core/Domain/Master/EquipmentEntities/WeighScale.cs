/*
 * Holds only a Guid Id and has no other state or behaviour.
 */
using System;

namespace Solnoto.Core.Domain.Master.EquipmentEntities
{
    public class WeighScale
    {
        public Guid Id { get; set; }
    }
}

/*
 * Producer cost centre. Every constructor sets the type to Producer after the base constructor
 * runs, and MasterDataType reports Producer.
 */
using System;

namespace Solnoto.Core.Domain.Master.CostCentreEntities
{
    /// <summary>
    /// The producer that owns the commodity bought from farmers.
    /// </summary>
    public class Producer : CostCentre
    {
        /// <summary>
        /// Chains to the id constructor with Guid.Empty, so this form still gets the type set.
        /// </summary>
        public Producer()
            : this(Guid.Empty)
        {
        }

        public Producer(Guid id)
            : base(id)
        {
            CostCentreType = CostCentreType.Producer;
        }

        public Producer(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus status)
            : base(id, dateCreated, dateLastUpdated, status)
        {
            CostCentreType = CostCentreType.Producer;
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Producer; }
        }
    }
}

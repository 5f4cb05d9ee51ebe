using System;
using System.ComponentModel.DataAnnotations;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Domain.Master
{
    /// <summary>
    /// Base of every master-data entity: its id, when it was created and last updated, and its
    /// status, plus the ref that other documents keep of it.
    /// </summary>
    public abstract class MasterEntity<TRef> : IInfrastructureMetadata where TRef : MasterDataRef
    {
        protected MasterEntity(Guid id)
        {
            Id = id;
            _Status = EntityStatus.Active;
        }

        protected MasterEntity(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus status)
        {
            Id = id;
            _DateCreated = dateCreated;
            _DateLastUpdated = dateLastUpdated;
            _Status = status;
        }

        [Key]
        public Guid Id { get; set; }

        public DateTime _DateCreated { get; set; }

        public DateTime _DateLastUpdated { get; set; }

        public EntityStatus _Status { get; set; }

        public abstract TRef GetMasterDataRef();

        public abstract MasterDataCollective MasterDataType { get; }

        public abstract ValidationResultInfo Validate();
    }
}

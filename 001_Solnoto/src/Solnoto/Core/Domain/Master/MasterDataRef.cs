using System;

namespace Solnoto.Core.Domain.Master
{
    /// <summary>
    /// What a document keeps of a master-data entity. CreateEmpty gives the empty ref, which
    /// IsValid refuses.
    /// </summary>
    public abstract class MasterDataRef
    {
        public Guid Id { get; set; }

        public abstract MasterDataCollective MasterDataType { get; }

        public abstract Tuple<bool, string> IsValid();

        protected abstract void CreatEmptyImpl();

        public static T CreateEmpty<T>() where T : MasterDataRef, new()
        {
            var empty = new T();
            empty.CreatEmptyImpl();
            return empty;
        }
    }
}

using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository
{
    /// <summary>
    /// Keeps one kind of master-data entity by id.
    /// </summary>
    public interface IRepositoryMaster<T>
    {
        Guid Save(T entity, bool? isSync = null);

        T GetById(Guid id, bool doAttach = false);

        IEnumerable<T> GetAll(bool includeDeactivated = false);
    }
}

using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Master
{
    /// <summary>
    /// Keeps one kind of master-data entity by id; deactivated ones are read only when asked.
    /// </summary>
    public interface IRepositoryMaster<T>
    {
        Guid Save(T entity, bool? isSync = null);

        T GetById(Guid id, bool includeDeactivated = false);

        IEnumerable<T> GetAll(bool includeDeactivated = false);
    }
}

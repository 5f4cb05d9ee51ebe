using System;

namespace Solnoto.Core.Repository.Master
{
    /// <summary>
    /// Loads one master-data entity by id; deactivated ones only when asked.
    /// </summary>
    public interface IRepositoryMaster<T>
    {
        T GetById(Guid id, bool includeDeactivated = false);
    }
}

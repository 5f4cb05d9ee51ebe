/*
 * Cooperatives by id through the master repository, with no extra members.
 */
using Solnoto.Core.Domain.Master.SupplierEntities;

namespace Solnoto.Core.Repository.Master
{
    public interface ICooperativeRepository : IRepositoryMaster<Cooperative>
    {
    }
}

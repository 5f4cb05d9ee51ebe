/*
 * Users by id through the master repository, declaring nothing more.
 */
using Solnoto.Core.Domain.Master.UserEntities;

namespace Solnoto.Core.Repository.Master.UserRepositories
{
    public interface IUserRepository : IRepositoryMaster<User>
    {
    }
}

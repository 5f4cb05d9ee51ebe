/*
 * Asynchronous username and password login whose awaited Result wraps a MobileUser.
 */
using System.Threading.Tasks;
using Garrafen.Core.MasterData.Entities;
using Mobile.Common.Util;

namespace Garrafen.Mobile.Login
{
    public interface ILoginClient
    {
        Task<Result<MobileUser>> Login(string username, string password);
    }

}

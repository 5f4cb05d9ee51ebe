/*
 * Local user store: finds or saves a MobileUser, and records or reads the last logged-in user
 * together with a cost-centre application id.
 */
using Garrafen.Core.MasterData.Entities;

namespace Garrafen.Mobile.Login
{
    public interface ILoginRepository
    {
        MobileUser FindUser(string username);

        LastLoggedInUser GetLastUser();

        void SetLastUser(string username, string costCentreApplicationId);

        void SaveUser(MobileUser user);
    }
}

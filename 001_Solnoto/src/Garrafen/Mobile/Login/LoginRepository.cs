/*
 * Users are looked up by username with a parameterised query and saved by replacing any row with
 * the same key; the last-user table is cleared before each insert.
 */
using System.Linq;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;

namespace Garrafen.Mobile.Login
{
    /// <summary>
    /// The users known on this handheld and the one who signed in last.
    /// </summary>
    public class LoginRepository : ILoginRepository
    {
        private readonly Database _database;

        public LoginRepository(Database database)
        {
            _database = database;
        }

        public MobileUser FindUser(string username)
        {
            return _database.FindWithQuery<MobileUser>("SELECT * FROM MobileUser WHERE Username = ?", username);
        }

        public LastLoggedInUser GetLastUser()
        {
            // Returns null when no one has signed in yet; SetLastUser keeps the table to a single
            // row.
            return _database.Table<LastLoggedInUser>().FirstOrDefault();
        }

        public void SetLastUser(string username, string costCentreApplicationId)
        {
            // Clearing first means FirstOrDefault in GetLastUser always reads the user stored most
            // recently.
            _database.DeleteAll<LastLoggedInUser>();
            _database.Insert(new LastLoggedInUser { Username = username, CostCentreApplicationId = costCentreApplicationId });
        }

        public void SaveUser(MobileUser user)
        {
            _database.InsertOrReplace(user);
        }
    }
}

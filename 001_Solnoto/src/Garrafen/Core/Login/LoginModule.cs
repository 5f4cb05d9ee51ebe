/*
 * Wires the login services into the StructureMap container and stores login settings as a single
 * local row. The user repository is shared as one singleton, while the other registrations follow
 * the container's default lifecycle and receive the injected Database.
 */
using System.Linq;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Login;
using Solnoto.Core.Repository.Master.UserRepositories;
using StructureMap;

namespace Garrafen.Core.Login
{
    public class LoginModule : Registry
    {
        public LoginModule()
        {
            For<IUserRepository>().Singleton().Use<UserRepository>();
            For<LoginSettingsRepository>().Use<LoginSettingsRepository>();
            For<ILoginRepository>().Use<LoginRepository>();
            For<ILoginClient>().Use<LoginClient>();
        }
    }

    public class LoginSettingsRepository
    {
        private readonly Database db;

        public LoginSettingsRepository(Database db)
        {
            this.db = db;
        }

        public LoginSettings GetSettings()
        {
            // Returns null when no settings row exists yet, so callers must handle a first run.
            var settings = db.Table<LoginSettings>().FirstOrDefault();
            return settings;
        }

        public void Save(LoginSettings settings)
        {
            db.InsertOrReplace(settings);
        }
    }
}

/*
 * Declares settings storage: shared master-data and validation members, plus lookup of one
 * AppSettings by a SettingsKeys value.
 */
using Solnoto.Core.Domain.Master.SettingsEntities;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Repository.Master.SettingsRepositories
{
    public interface ISettingsRepository : IRepositoryMaster<AppSettings>, IValidation<AppSettings>
    {
        AppSettings GetByKey(SettingsKeys key);
    }
}

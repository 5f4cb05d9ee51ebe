/*
 * Declares contact storage: shared master-data and validation members, lookups by owner id, and a
 * query.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface IContactRepository : IRepositoryMaster<Contact>, IValidation<Contact>
    {
        /// <summary>
        /// Returns a list for the given owner id, where the singular variant below returns one
        /// Contact.
        /// </summary>
        List<Contact> GetByContactsOwnerId(Guid costCentreId, bool includeDeactivated = false);

        Contact GetByContactOwnerId(Guid ownerId);

        /// <summary>
        /// Takes QueryBase, unlike the sibling repositories whose queries take QueryStandard.
        /// </summary>
        QueryResult<Contact> Query(QueryBase q);
    }
}

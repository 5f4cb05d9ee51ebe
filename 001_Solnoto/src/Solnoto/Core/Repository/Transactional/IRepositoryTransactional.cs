/*
 * Declares the generic read contract for transactional reference types: validation, lookup by id,
 * all records, records between two dates, and a count.
 */
using Solnoto.Core.Utility.Validation;
using System;
using System.Collections.Generic;

namespace Solnoto.Core.Repository.Transactional
{
    public interface IRepositoryTransactional<T> : IValidation<T>
        where T : class
    {
        T GetById(Guid Id);

        List<T> GetAll();

        List<T> GetAll(DateTime startDate, DateTime endDate);

        int GetCount();
    }
}

/*
 * Stores and reads field acquisition documents, with their child rows, through the shared
 * Database, and clears records older than the current month. Documents with status New are the
 * ones offered for loading, and SetAsLoaded writes a new status straight into the table by Id. The
 * two count queries and DeleteOldOnes use the same cutoff: midnight at the start of the first day
 * of the current local month, passed as ticks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.Storage;
using Garrafen.Core.TransactionalOptimisation.FieldAcquisition;
using SQLiteNetExtensions.Extensions;
namespace Garrafen.Core.FieldAcquisition
{
    public class FieldAcquisitionDataRepository
    {
        private readonly Database _database;
        public FieldAcquisitionDataRepository(Database database)
        {
            _database = database;
        }
        public List<FieldAcquisitionData> GetAll()
        {
            return _database.GetAllWithChildren<FieldAcquisitionData>();
        }
        public List<FieldAcquisitionData> GetAllForLoading()
        {
          // Reads every document with its children, then filters in memory, so the cost grows with
          // the whole table rather than with the number of New documents.
          return  _database.GetAllWithChildren<FieldAcquisitionData>().Where(f => f.MobileFieldAcquisitionDocumentStatus == MobileFieldAcquisitionDocumentStatus.New).ToList();
        }
        public void Save(FieldAcquisitionData entity)
        {
            _database.InsertOrReplaceWithChildren(entity, true);
        }
        public void SetAsLoaded(Guid id)
        {
            // Sets the status to 2 without loading the entity; the Id is matched as its string
            // form.
            var query = "UPDATE FieldAcquisitionData SET MobileFieldAcquisitionDocumentStatus = 2 WHERE Id = ?";
             _database.Execute(query, id.ToString());
        }


        public FieldAcquisitionData GetById(Guid id)
        {
            // The second argument asks for child rows to be loaded recursively as well.
            var fad = _database.GetWithChildren<FieldAcquisitionData>(id,true);
            return fad;
        }

        public int GetOldFieldAcquisitionTransactionsCount()
        {
            var now = DateTime.Now;
            // A call made on any day of a month gives the ticks of the 1st of that month at 00:00
            // local time, so anything created before the current month counts as old.
            var ticks =new DateTime(now.Year, now.Month, 1).Ticks;
            var count =_database.ExecuteScalar<int>("select count(id) from FieldAcquisitionData where DateCreated < ?", ticks);
            return count;
        }

        public int GetOldDispatchTransactionsCount()
        {
            var now = DateTime.Now;
            var ticks = new DateTime(now.Year, now.Month, 1).Ticks;
            var count = _database.ExecuteScalar<int>("select count(TransporterId) from AgregateDispatchSummary where TimeStamp  < ?", ticks);
            return count;
        }

        public void DeleteOldOnes()
        {
            var now = DateTime.Now;
            var ticks = new DateTime(now.Year, now.Month, 1).Ticks;
            _database.Execute("" +
                "\r\n                                 delete  FROM FieldAcquisitionData where DateCreated < ?", ticks);
            // Runs after the parent delete so that line items whose documents were just removed no
            // longer match any id and are removed too.
            _database.Execute($"delete  FROM FieldAcquisitionDataLineItem where " +
                              $"FieldAcquisitionDataId not in (select id from FieldAcquisitionData)");
            _database.Execute("delete  FROM AgregateDispatchSummary where TimeStamp < ?", ticks);

        }
    }
}

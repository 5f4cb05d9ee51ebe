/*
 * Keeps outgoing mobile command envelopes in the local database and moves each one through its
 * RoutingStatus. GetNextOutgoingBatch reads every Pending row, oldest DateLastUpdated first. The
 * caller then marks each row Sent or Error by id, and Error rows can go back to Pending one at a
 * time or all together. UpdateToReadyForDelete flags all rows of a document, and
 * GetAllReadyForDelete returns the ones that belong to vehicle loading documents. Every status
 * change also stamps DateLastUpdated with DateTime.Now.Ticks, which sets the batch order.
 */
using Garrafen.Mobile.Envelopes;
using Garrafen.Core.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.Transactional;


namespace Garrafen.Mobile.Core.Envelopes
{
    public class MobileCommandEnvelopeRepository : MobileBaseRepository<MobileCommandEnvelope>, IMobileCommandEnvelopeRepository
    {
        /// <summary>
        /// Table name used in every query: the type's simple name. Inside String.Format calls in
        /// this class, the identifier MobileCommandEnvelope refers to this string, not to the type.
        /// </summary>
        private static readonly string MobileCommandEnvelope = typeof(MobileCommandEnvelope).Name;

        private readonly Database database;

        public MobileCommandEnvelopeRepository(Database database)
            : base(database)
        {
            this.database = database;
        }

        #region Extensions
        /// <summary>
        /// Returns the first row whose DocumentId matches, or null when none does. The Guid goes
        /// into the SQL as quoted hyphenated text, so the match relies on the column holding that
        /// same text.
        /// </summary>
        public MobileCommandEnvelope GetByDocumentId(Guid documentId)
        {
            MobileCommandEnvelope envelope = null;

            var documentIdPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.DocumentId);

            var query = String.Format("SELECT * FROM {0} WHERE {1} = '{2}'",
                                      MobileCommandEnvelope,
                                      documentIdPropertyName,
                                      documentId);

            // If several rows share the document id, FirstOrDefault picks one; the query has no
            // ORDER BY, so which one is not fixed.
            envelope = database.Query<MobileCommandEnvelope>(query).FirstOrDefault();

            return envelope;
        }

        public Guid Save(MobileCommandEnvelope entity)
        {
            return base.Save(entity);
        }

        /// <summary>
        /// Returns every Pending envelope; there is no size limit despite the name.
        /// </summary>
        public List<MobileCommandEnvelope> GetNextOutgoingBatch()
        {
            return GetNextPendingBatch();
        }

        /// <summary>
        /// Deletes the given entity directly, with no status check, so a row in any RoutingStatus
        /// can be removed.
        /// </summary>
        public void Delete(MobileCommandEnvelope MobileCommandEnvelope)
        {
            database.Delete(MobileCommandEnvelope);
        }

        /// <summary>
        /// Sets the one row with this id to Sent and refreshes its timestamp; the status is written
        /// as its integer enum value. An unknown id changes no row.
        /// </summary>
        public void MarkAsSent(Guid id)
        {
            var statusPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.RoutingStatus);
            var dateLastUpdatedPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.DateLastUpdated);
            var idPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.Id);

            var query = String.Format("UPDATE {0} SET {1} = {2}, {3} = {4} WHERE {5} = '{6}'",
                                      MobileCommandEnvelope,
                                      statusPropertyName,
                                      (int)RoutingStatus.Sent,
                                      dateLastUpdatedPropertyName,
                                      DateTime.Now.Ticks,
                                      idPropertyName,
                                      id);

            database.ExecuteScalar<int>(query);
        }

        /// <summary>
        /// Loads rows through the base GetAll and filters them in memory. Only ReadyForDelete rows
        /// for vehicle loading documents are kept, and ToList fixes the result at call time.
        /// </summary>
        public IEnumerable<MobileCommandEnvelope> GetAllReadyForDelete()
        {
            return GetAll(false).Where(
                        o => o.RoutingStatus == RoutingStatus.ReadyForDelete &&
                             o.DocumentType == DocumentType.VehicleLoadingDocument).ToList();
        }

        /// <summary>
        /// Sets Error status, the message and a new timestamp in one UPDATE. The message is bound
        /// to the ? placeholder rather than formatted into the SQL, so quotes in it do not break
        /// the statement; null is stored as an empty string.
        /// </summary>
        public void MarkAsFailed(Guid id, string errorMessage)
        {
            var errorMessagePropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.ErrorMessage);
            var statusPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.RoutingStatus);
            var dateLastUpdatedPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.DateLastUpdated);
            var idPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.Id);

            // Placeholders differ from the other updates: {2}/{3} are DateLastUpdated and its
            // ticks, and {4}/{5} are RoutingStatus and Error. The argument list must stay in step
            // with them.
            var query = String.Format("UPDATE {0} SET {1} = ?, {2} = {3}, {4} = {5} WHERE {6} = '{7}'",
                                      MobileCommandEnvelope,
                                      errorMessagePropertyName,
                                      dateLastUpdatedPropertyName,
                                      DateTime.Now.Ticks,
                                      statusPropertyName,
                                      (int)RoutingStatus.Error,
                                      idPropertyName,
                                      id);

            database.ExecuteScalar<int>(query, errorMessage ?? string.Empty);
        }

        /// <summary>
        /// Since batches sort by DateLastUpdated ascending, the fresh timestamp puts this envelope
        /// after Pending rows that were touched earlier.
        /// </summary>
        public void UpdateToPending(Guid id)
        {
            var statusPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.RoutingStatus);
            var dateLastUpdatedPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.DateLastUpdated);
            var idPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.Id);

            var query = String.Format("UPDATE {0} SET {1} = {2}, {3} = {4} WHERE {5} = '{6}'",
                                      MobileCommandEnvelope,
                                      statusPropertyName,
                                      (int)RoutingStatus.Pending,
                                      dateLastUpdatedPropertyName,
                                      DateTime.Now.Ticks,
                                      idPropertyName,
                                      id);

            database.ExecuteScalar<int>(query);
        }

        /// <summary>
        /// Matches on DocumentId, not Id, so every envelope of that document becomes ReadyForDelete
        /// in one statement.
        /// </summary>
        public void UpdateToReadyForDelete(Guid documentId)
        {
            var statusPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.RoutingStatus);
            var dateLastUpdatedPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.DateLastUpdated);
            var documentIdPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.DocumentId);

            var query = String.Format("UPDATE {0} SET {1} = {2}, {3} = {4} WHERE {5} = '{6}'",
                                      MobileCommandEnvelope,
                                      statusPropertyName,
                                      (int)RoutingStatus.ReadyForDelete,
                                      dateLastUpdatedPropertyName,
                                      DateTime.Now.Ticks,
                                      documentIdPropertyName,
                                      documentId);

            database.ExecuteScalar<int>(query);
        }

        #region Custom

        /// <summary>
        /// Resets every envelope stuck in Error so the next batch retries it, stamping
        /// them all with the same time.
        /// </summary>
        public void UpdateAllEnvelopesWithErrorToPending()
        {
            var statusPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.RoutingStatus);
            var dateLastUpdatedPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.DateLastUpdated);


            // The WHERE value is an unquoted integer, unlike the Guid filters, because
            // RoutingStatus is stored as its enum number.
            var query = String.Format("UPDATE {0} SET {1} = {2}, {3} = {4} WHERE {5} = {6}",
                                      MobileCommandEnvelope,
                                      statusPropertyName,
                                      (int)RoutingStatus.Pending,
                                      dateLastUpdatedPropertyName,
                                      DateTime.Now.Ticks,
                                      statusPropertyName,
                                      (int)RoutingStatus.Error);

            database.ExecuteScalar<int>(query);
        }

        #endregion

        #endregion

        public Solnoto.Core.Utility.Validation.ValidationResultInfo Validate(MobileCommandEnvelope itemToValidate)
        {
            throw new NotImplementedException();
        }

        public Solnoto.Core.Domain.Master.Util.IPaginatedList<MobileCommandEnvelope> GetAll(int currentPage, int itemPerPage, string searchText, bool includeDeactivated = false)
        {
            return null;
        }

      
        /// <summary>
        /// Example: Pending rows with DateLastUpdated 300, 100 and 200 come back in the order 100,
        /// 200, 300, and rows in any other status are skipped.
        /// </summary>
        private List<MobileCommandEnvelope> GetNextPendingBatch()
        {
      
            var statusPropertyName = Garrafen.Core.StaticReflection.GetMemberName<MobileCommandEnvelope>(p => p.RoutingStatus);
         
            // The ORDER BY column is written here as a literal, not taken through
            // StaticReflection, so renaming the property also needs this text changed.
            var query = String.Format("SELECT * FROM {0} WHERE {1} = {2} Order by DateLastUpdated ASC",
                                         MobileCommandEnvelope,
                                         statusPropertyName,
                                         (int)RoutingStatus.Pending);
            var batch = database.Query<MobileCommandEnvelope>(query);

           if (batch.Count == 0) return new List<MobileCommandEnvelope>();

           return batch;
        }

    }
}

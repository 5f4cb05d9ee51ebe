/*
 * Persists vehicle loading records in the local SQLite database. Basic saving and listing come
 * from the base class, and this class adds transporter queries, deletion and dispatch through raw
 * SQL. The table name and the status column name come from the entity type and property by
 * reflection, so the SQL follows the class and property names. Dispatch moves a record out of the
 * New state, so it no longer appears in GetAllDocumentsForTransPorter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.Storage;
using Garrafen.Mobile;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using Mobile.Common.Core;
using Mobile.Common.Core.Views;
using SQLite.Net;
using SQLiteNetExtensions.Extensions;

namespace Garrafen.Core
{
    public class MobileVehicleLoadingDocumentRepository : MobileBaseRepository<MobileVehicleLoadingDocument>, IMobileVehicleLoadingDocumentRepository, IRemovableRepository<MobileVehicleLoadingDocument>
    {
        private readonly Database _database;
        /// <summary>
        /// Both names are computed once per type and shared by all instances. They serve as the
        /// table and column names in the SQL built below.
        /// </summary>
        private static readonly string MobileVehicleLoadingDocument = typeof(MobileVehicleLoadingDocument).Name;
        private static readonly string MobileVehicleLoadingDocumentStatus = StaticReflection.GetMemberName<MobileVehicleLoadingDocument>(p => p.MobileVehicleLoadingDocumentStatus);

        public MobileVehicleLoadingDocumentRepository(Database database)
            : base(database)
        {
            _database = database;
        }


        public Guid Save(MobileVehicleLoadingDocument entity)
        {
            return base.Save(entity);
        }
        /// <summary>
        /// Returns the document parsed from the stored JSON, not the mobile record itself. Because
        /// the recursive flag is false, related rows are loaded only one level deep.
        /// </summary>
        public VehicleLoadingDocument GetById(Guid id)
        {
            var result = _database.GetWithChildren<MobileVehicleLoadingDocument>(id, false);
            return result.VehicleLoadingDocument;
        }

        public IEnumerable<MobileVehicleLoadingDocument> GetAll()
        {
            return  GetAll(false);
        }

        public IEnumerable<MobileVehicleLoadingDocument> GetAllDocumentsForTransPorter(Guid id)
        {

           // Filtering happens in memory, after every row has been read.
           var result = GetAll().Where(p => p.TransporterId == id && p.MobileVehicleLoadingDocumentStatus == VehicleLoadingDocumentStatus.New );
           return result;
        }

        public List<MobileVehicleLoadingDocument> GetDispatchByTransporter(Guid transporterId)
        {
            
            var query = string.Format(" Select * from MobileVehicleLoadingDocument where TransporterId = '{0}' and MobileVehicleLoadingDocumentStatus = 1 order by 1", transporterId);
            

            
            // Rows are ordered by the first column, and at most 10000 are fetched, starting at
            // offset 0.
            IEnumerable<MobileVehicleLoadingDocument> result = new SqliteDataSource<MobileVehicleLoadingDocument>(_database, query).Fetch(0, 10000);
            return result.ToList();
        }

        public void Delete(MobileVehicleLoadingDocument entity)
        {
            // Only the row whose Id matches the entity's Id is removed.
            var idproperty = StaticReflection.GetMemberName<MobileVehicleLoadingDocument>(p => p.Id);
            var contentSql = string.Format("DELETE FROM {0} WHERE {1} = '{2}'", MobileVehicleLoadingDocument, idproperty, entity.Id);
           _database.Execute(contentSql);
        }

        public void Dispatch(Guid entityId)
        {

     
            var idproperty = StaticReflection.GetMemberName<MobileVehicleLoadingDocument>(p => p.Id);

            // The status is written as its integer value, which matches how SQLite-Net stores enum
            // columns.
            var contentSql = string.Format("UPDATE {0} SET {1} = {2} WHERE {3} = '{4}'",
                MobileVehicleLoadingDocument, MobileVehicleLoadingDocumentStatus, (int)VehicleLoadingDocumentStatus.Dispatched, idproperty, entityId);
            
            _database.Execute(contentSql);


            string query = string.Format("SELECT * FROM {0} WHERE {1} = '{2}'", MobileVehicleLoadingDocument, idproperty,  entityId);
            List<Core.MobileVehicleLoadingDocument> result = _database.Query<MobileVehicleLoadingDocument>(query);

        }
    }
}

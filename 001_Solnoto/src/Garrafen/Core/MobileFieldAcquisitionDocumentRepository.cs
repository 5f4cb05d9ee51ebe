/*
 * Stores and queries field acquisition entries in the local SQLite database, mostly by building
 * SQL text. The table name and status column name in that SQL come from the entry type through
 * StaticReflection. The static constructor resolves those names once; Commit and Dispatch then
 * rewrite only the status column, while the lookup, count and summary methods read rows back as
 * entries or CommodityLine rows. Route dispatch checks combine these entries with documents from
 * the injected vehicle loading repository. CumulativeSummary supplies the SQL for per-farmer
 * weight totals, and two small holders carry a date filter and a password change.
 */
using System;
using System.Collections.Generic;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using SQLiteNetExtensions.Extensions;
using Mobile.Common.Core.Views;
using System.Linq;
using System.Linq.Expressions;
using Garrafen.Core.Reports;
using Garrafen.Core.Storage;

using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
namespace Garrafen.Core
{
    public class MobileFieldAcquisitionDocumentRepository : MobileBaseRepository<MobileAcquisitionTransactionEntry>, IMobileFieldAcquisitionDocumentRepository, IRemovableRepository<MobileAcquisitionTransactionEntry>
    {
        readonly Database _database;

        IMobileVehicleLoadingDocumentRepository _vehicleLoadingRepository;

        /// <summary>
        /// Table name and status column name, filled by the static constructor before any instance
        /// method can build SQL with them.
        /// </summary>
        private static readonly string MobileAcquisitionTransactionEntryName;
        private static readonly string MobileFieldAcquisitionDocumentStatus;

        public MobileFieldAcquisitionDocumentRepository(Database database, IMobileVehicleLoadingDocumentRepository vehicleLoadingRepository)
            : base(database)
        {
            _database = database;
            _vehicleLoadingRepository = vehicleLoadingRepository;
        }

        public Guid Save(MobileAcquisitionTransactionEntry entity)
        {
            // Delegates to the two-argument Save with null as the second argument; the returned
            // Guid comes from that overload.
            return Save(entity, null);
        }

        public void Commit(MobileAcquisitionTransactionEntry entity)
        {
            // Only the status column changes, written as the integer value of Committed; the row
            // is matched by its Id, quoted as text.
            var sql = string.Format("UPDATE {0} SET {1} = {2} WHERE Id = '{3}'",
            MobileAcquisitionTransactionEntryName, MobileFieldAcquisitionDocumentStatus, (int)Garrafen.Core.MobileFieldAcquisitionDocumentStatus.Committed, entity.Id);
            _database.Execute(sql);
        }

        public void Dispatch(Guid entityId)
        {
            // Same update as Commit but writes the Dispatched value and needs only the id, so the
            // caller does not have to load the entity.
            var sql = string.Format("UPDATE {0} SET {1} = {2} WHERE Id = '{3}'",
                        MobileAcquisitionTransactionEntryName, MobileFieldAcquisitionDocumentStatus, (int)Garrafen.Core.MobileFieldAcquisitionDocumentStatus.Dispatched, entityId);
            _database.Execute(sql);
        }

        public IEnumerable<MobileAcquisitionTransactionEntry> GetAll()
        {
           // Delegates to the inherited overload, passing false.
           return GetAll(false);
        }

        public FieldAcquisitionDocument GetById(Guid id)
        {
            // Loads the entry and, because of the true flag, its children recursively, then
            // returns only the attached document.
            var entity = _database.GetWithChildren<MobileAcquisitionTransactionEntry>(id, true);
            return entity.FieldAcquisitionDocument;
        }

        public void Clear()
        {
            // Removes every entry row whatever its status.
            _database.DeleteAll<MobileAcquisitionTransactionEntry>();
        }

        public IEnumerable<MobileAcquisitionTransactionEntry> GetByFarmerId(Guid id, MobileFieldAcquisitionDocumentStatus status)
        {
            // The column name is read from the FarmerId property, so the query follows the
            // property name rather than a literal string.
            var farmerProperty = StaticReflection.GetMemberName<MobileAcquisitionTransactionEntry>(p => p.FarmerId);
            // Both conditions must hold: the farmer matches and the status equals the given value
            // written as its integer.
            var sql = string.Format("SELECT * FROM {0} WHERE {1} = '{2}' AND {3} = {4}",
                        MobileAcquisitionTransactionEntryName, farmerProperty, id, MobileFieldAcquisitionDocumentStatus, (int)status);
            return _database.Query<MobileAcquisitionTransactionEntry>(sql);
        }

        public IEnumerable<MobileAcquisitionTransactionEntry> GetByForLoading(Guid centreId)
        {
            // This query uses literal table and column names and a fixed status value instead of
            // the cached names.
            var sql = string.Format("select * from MobileAcquisitionTransactionEntry where  centreId= '{0}' and MobileFieldAcquisitionDocumentStatus ={1}", centreId,1);
            return _database.Query<MobileAcquisitionTransactionEntry>(sql);
        }

        public IEnumerable<MobileAcquisitionTransactionEntry> GetByCentreId(Guid id)
        {
            var centreProperty = StaticReflection.GetMemberName<MobileAcquisitionTransactionEntry>(p => p.CentreId);
            var sql = string.Format("SELECT * FROM {0} WHERE {1} = '{2}'",
                        MobileAcquisitionTransactionEntryName, centreProperty, id);
            return _database.Query<MobileAcquisitionTransactionEntry>(sql);
        }

        public bool IsRouteDispatched(Guid id)
        {
            // True only when no entry on a route other than id is still Committed; entries on
            // route id itself never block the result.
            var allDispatched = !GetAll().Any(entry => entry.RouteId != id
                                                             && entry.MobileFieldAcquisitionDocumentStatus ==
                                                                Garrafen.Core.MobileFieldAcquisitionDocumentStatus.Committed);
            // Likewise true only when no vehicle loading document on another route is still New;
            // both checks must pass for a true result.
            var allVehLoadingdsDispatched =
                            !_vehicleLoadingRepository.GetAll().Any(i =>
                            i.MobileVehicleLoadingDocumentStatus == VehicleLoadingDocumentStatus.New && i.RouteId != id);

            if (allDispatched && allVehLoadingdsDispatched)
            {
                return true;
            }
            return false;
        }

        public string GoToFragment(Guid id)
        {
            // The vehicle loading screen name is returned unless the check below finds a document.
            var newFrag = "VehicleLoading";
            var allVehLoadingdsDispatched =
                           _vehicleLoadingRepository.GetAll().Any(i =>
                           i.MobileVehicleLoadingDocumentStatus == VehicleLoadingDocumentStatus.New && i.RouteId != id);

            // This flag is true when at least one New vehicle loading document exists on another
            // route, and only then does the method return Dispatch.
            if (allVehLoadingdsDispatched)
            {
                newFrag = "Dispatch";
            }
            return newFrag;
        }

        public bool CentresDispatched(Guid currentCentreId)
        {
            var centreProperty = StaticReflection.GetMemberName<MobileAcquisitionTransactionEntry>(p => p.CentreId);
            // Counts entries whose centre differs from currentCentreId, so an empty table or one
            // holding only the current centre's entries gives true.
            var sql = string.Format("SELECT COUNT(*) FROM {0} WHERE {1} <> '{2}'",
            MobileAcquisitionTransactionEntryName, centreProperty, currentCentreId);

            return _database.ExecuteScalar<int>(sql) == 0;
        }

        public void Delete(MobileAcquisitionTransactionEntry entity)
        {
            // Deletes by id only; no other field of the passed entity is read.
            var idProperty = StaticReflection.GetMemberName<MobileAcquisitionTransactionEntry>(p => p.Id);
            var sql = string.Format("DELETE FROM {0} WHERE {1} = '{2}'",
                                   MobileAcquisitionTransactionEntryName, idProperty, entity.Id);
            _database.Execute(sql);
        }

        public List<CommodityLine> CentresSummary()
        {
            // One row per centre name, with Total as its entry count; entries whose centre has no
            // MobileCentre row are dropped by the inner join.
            return _database.Query<CommodityLine>(@"
                SELECT
                 a.CentreId as Id,
                 c.Name,
                 COUNT(a.Id) as Total
                FROM MobileAcquisitionTransactionEntry a
                JOIN MobileCentre c ON a.CentreId = c.Id
                GROUP BY c.Name
                ").ToList();
        }

        public List<CommodityLine> FarmersSummary(Guid centreId)
        {
            // The centre id goes in through the ? parameter; entries are counted per farmer first
            // name, and Id carries the centre id rather than a farmer id.
            return _database.Query<CommodityLine>(@"
                SELECT
                 a.CentreId as Id,
                 f.PersonalDetailsFirstName as Name,
                 COUNT(a.Id) as Total
                FROM MobileAcquisitionTransactionEntry a
                JOIN MobileFarmer f ON a.FarmerId = f.Id
                WHERE a.CentreId = ?
                GROUP BY f.PersonalDetailsFirstName
                ", centreId).ToList();
        }

        public List<CommodityLine> TransactionSummary(Guid id)
        {
            // Gives the same row shape as FarmersSummary: Id holds the centre id and Name the
            // farmer first name for each group.
            return _database.Query<CommodityLine>(@"
                SELECT
                 a.CentreId as Id,
                 f.PersonalDetailsFirstName as Name,
                 COUNT(a.Id) as Total
                FROM MobileAcquisitionTransactionEntry a
                JOIN MobileFarmer f ON a.FarmerId = f.Id
                WHERE a.CentreId = ?
                GROUP BY f.PersonalDetailsFirstName
                ", id).ToList();
        }

        static MobileFieldAcquisitionDocumentRepository()
        {
            // The type's simple name serves as the table name in every formatted query of this
            // class.
            MobileAcquisitionTransactionEntryName = typeof (MobileAcquisitionTransactionEntry).Name;
            
            MobileFieldAcquisitionDocumentStatus = StaticReflection.GetMemberName<MobileAcquisitionTransactionEntry>(p => p.MobileFieldAcquisitionDocumentStatus);
        }

        public decimal GetLocalWeightCummulation(DateTime date , Guid id)
        {
           // Stays zero when no row comes back or the query throws.
           var result = new decimal();
            try
            {
                // Totals gross and tare weight for the farmer's rows created after the given
                // moment; the caller gets NetWeight from that row.
                var sum = _database.FindWithQuery<CumulativeSummary>(CumulativeSummary.Get(id, date));
                if (sum != null)
                {
                    result = sum.NetWeight;
                }
            }
            catch (Exception e)
            {
                // Any exception ends here and the method returns zero.
                System.Console.WriteLine();
            }
            return result;
        }

        public decimal GetLocalWeightCummulationForDay(DateTime date, Guid id)
        {
            var result = new decimal();
            try
            {
                // Same flow as GetLocalWeightCummulation, but the GetForDay query limits the
                // totals to the calendar day of date.
                var sum = _database.FindWithQuery<CumulativeSummary>(CumulativeSummary.GetForDay(id, date));
                if (sum != null)
                {
                    result = sum.NetWeight;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine();
            }
            return result;
        }


    }

    /// <summary>
    /// Receives the two sums from the weight queries; the SQL aliases Weight and TareWeight map
    /// onto these properties.
    /// </summary>
    public class CumulativeSummary
    {
        public decimal Weight { set; get; }

        public decimal TareWeight { set; get; }

        /// <summary>
        /// Example: sums of 150 gross and 30 tare give a net of 120.
        /// </summary>
        public decimal NetWeight { get { return Weight - TareWeight; } }


        public static string Get(Guid farmerid, DateTime baseTime)
        {
            // DateCreated is compared as a tick count, so baseTime is turned into ticks and only
            // rows strictly after it are summed.
            var time = baseTime.Ticks;
            return string.Format(@"Select Sum(GrossWeight) as Weight, Sum(TareWeight) as TareWeight
              from 
                   FieldAcquisitionData
              Inner Join
                   FieldAcquisitionDataLineItem
              On
                    FieldAcquisitionData.Id = FieldAcquisitionDataLineItem.FieldAcquisitionDataId
              where 
                    FieldAcquisitionData.FarmerId = '{0}'
              and 
                    FieldAcquisitionData.DateCreated > {1}", farmerid, time);
        }

        public static string GetForDay(Guid farmerid, DateTime baseTime)
        {
            // The window runs from midnight of baseTime's day to midnight of the next day; for
            // example, a baseTime of 15:20 still covers that whole day.
            var time = baseTime.Date.Ticks;
            var endtime = baseTime.Date.AddDays(1).Ticks;
            return string.Format(@"Select Sum(GrossWeight) as Weight, Sum(TareWeight) as TareWeight
              from 
                   FieldAcquisitionData
              Inner Join
                   FieldAcquisitionDataLineItem
              On
                    FieldAcquisitionData.Id = FieldAcquisitionDataLineItem.FieldAcquisitionDataId
              where 
                    FieldAcquisitionData.FarmerId = '{0}'
              and 
                    FieldAcquisitionData.DateCreated > {1} and FieldAcquisitionData.DateCreated < {2}", farmerid, time, endtime);
        }

    }

    /// <summary>
    /// Date range whose default is the current month up to now.
    /// </summary>
    public class AcquisitionFilter
    {
        public AcquisitionFilter()
        {
            EndDate = DateTime.Now;
            // Example: if the filter is built on the 17th at 14:30, StartDate is the 1st of that
            // month at midnight and EndDate stays at 14:30 on the 17th.
            StartDate = new DateTime(EndDate.Year, EndDate.Month, 1);
        }

        public DateTime StartDate { set; get; }
        public DateTime EndDate { set; get; }
    }

    /// <summary>
    /// Carries the user id and both passwords for a password change request.
    /// </summary>
    public class ChangePasswordDto
    {
        public Guid Id { set; get; }

        public string OldPassword { set; get; }

        public string NewPassword { set; get; }
    }

}

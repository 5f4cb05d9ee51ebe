/*
 * Keeps vehicle loading and unloading summaries and the per-vehicle dispatch trackers that record
 * what grade, route and net weight a vehicle carries. Loadings and unloadings are only inserted or
 * deleted, while trackers are upserted so that net weight changes overwrite the stored row. Each
 * per-vehicle query reads the whole table and filters in memory. The trackers also decide which
 * grade a vehicle may take and which vehicles to leave out for a given date, grade and route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.Storage;

namespace Garrafen.Core.LoadVehicle
{
    public class VehicleLoadSummaryRepository
    {
        private readonly Database _database;
        public VehicleLoadSummaryRepository(Database database)
        {
            _database = database;
        }
        public List<VehicleLoadSummary> GetAllLoadings()
        {
            return _database.GetAll<VehicleLoadSummary>();
        }
        public List<VehicleLoadSummary> GetLoadingsByVehicleId(Guid id)
        {
            return GetAllLoadings().Where(s => s.VehicleId == id).ToList();
        }
        public List<UnloadingSummary> GetUnLoadingsByVehicleId(Guid id)
        {
            return _database.GetAll<UnloadingSummary>().Where(s => s.VehicleId == id).ToList();
        }
        public List<UnloadingSummary> GetAllUnLoadings()
        {
            return _database.GetAll<UnloadingSummary>().ToList();
        }
        public void Save(VehicleLoadSummary dispatch)
        {
            _database.Insert(dispatch);
        }
        public void SaveUnloading(UnloadingSummary dispatch)
        {
            _database.Insert(dispatch);
        }
        public void Delete(VehicleLoadSummary dispatch)
        {
            _database.Delete(dispatch);
        }
        public void Delete(UnloadingSummary unloading)
        {
            _database.Delete(unloading);
        }
        public void DeleteDispatchTracker(LoadDispatchTracker tracker)
        {
            _database.Delete(tracker);
        }
        public void AddDispatchTracker(LoadDispatchTracker tracker)
        {
            _database.InsertOrReplace(tracker);
        }
        public List<LoadDispatchTracker> GetAllDispatchTrackersByVehicle(Guid id)
        {
            return _database.GetAll<LoadDispatchTracker>().Where(t => t.VehicleId == id).ToList();
        }
        public void UpdateVehicleLoadDispatchNetForUnloading(Guid vehicleId, decimal weight)
        {
            // Only the first tracker found for the vehicle is reduced; with a net weight of 500
            // and an unloaded weight of 120, that tracker is saved with 380.
            var tracker = _database.GetAll<LoadDispatchTracker>().FirstOrDefault(t => t.VehicleId == vehicleId);
            if (tracker != null)
            {
                tracker.CurrentNetWeight -= weight;
                AddDispatchTracker(tracker);
            }
        }

        public List<Guid> GetAllLoadedVehiclesToBeExCluded(DateTime date, Guid gradeId, Guid routeId)
        {
            var all = _database.GetAll<LoadDispatchTracker>().ToList();
            // A vehicle is left out when any of its trackers differs in route, grade or calendar
            // day; each tracker's manifest and route must be set for this check, and a vehicle
            // with several differing trackers appears once per tracker.
            var vehicleList = all.Where(l => l.VehicleManifest.DocumentIssuerRoute.Id != routeId ||
            l.CommodityGradeId != gradeId
            || l.VehicleManifest.DocumentDate.Date != date.Date).Select(l => l.VehicleId);
            return vehicleList.ToList();
        }
        public bool CanLoadGradeToVehicle(Guid vehicleId,Guid gradeId)
        {
            // All on an empty list is true, so a vehicle with no trackers may take any grade;
            // otherwise every tracker must already carry the same grade.
            return GetAllDispatchTrackersByVehicle(vehicleId).All(t => t.CommodityGradeId == gradeId);
        }
    }
}

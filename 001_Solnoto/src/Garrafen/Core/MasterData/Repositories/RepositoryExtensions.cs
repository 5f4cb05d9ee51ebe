/*
 * Adds SQLite lookups for the mobile app as extension methods on the shared repository interfaces.
 * Most of them ignore the repository they extend and run SQL on the Database passed in. They use
 * FindWithQuery or Find for a single row, Query for a list, or a SqliteDataSource read with one
 * Fetch call. GetUnloadedAquisitionsForCentre and GetUnDispatchedLoadingsForCentre instead filter
 * the repository's own GetAll in memory. VehicleManifestSDetails is the narrow row type used when
 * only a manifest's Id and status are needed.
 */
using Garrafen.Core.Reports;
using Garrafen.Core.Routes;
using Garrafen.Core.Storage;
using Garrafen.Core.VehicleLoadingUnloading;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Repository.Master;
using Solnoto.Core.Repository.Master.UserRepositories;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Repository.Master.CommodityRepositories;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData.Entities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Newtonsoft.Json;

using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
namespace Garrafen.Core.MasterData.Repositories
{
    public static class RepositoryExtensions
    {
        public static MobilePurchasingClerk GetByUserId(this IPurchasingClerkRepository repository, Database database,
            Guid userId)
        {
            // Finds the clerk linked to a user account with a bound parameter. The result is the
            // mobile row type, not the domain PurchasingClerk.
            var item = database.FindWithQuery<MobilePurchasingClerk>("SELECT * FROM MobilePurchasingClerk WHERE UserId = ?", userId);
            return item;

        }

        public static MobileHub GetByMobileHub(this IHubRepository repository, Database database, Guid id)
        {
            var item = database.FindWithQuery<MobileHub>("SELECT * FROM MobileHub WHERE id = ?", id);
            return item;

        }

        public static MobileFarmer GetFarmerByFarmerCode(this IFarmerRepository repository, Database database, string farmercode)
        {
            // The code is trimmed before matching, so surrounding spaces in the input do not block
            // a match. A null farmercode throws NullReferenceException at Trim.
            var item = database.FindWithQuery<MobileFarmer>("SELECT * FROM MobileFarmer WHERE Code = ?",
                farmercode.Trim());
            return item;
        }

        public static bool IsRouteAssignedToClerk(this IRouteRepository repository, Database database, Guid clerkId, Guid routeId)
        {

            // Loads the routes that RouteDetails.GetAllRoutes builds for this clerk, then searches
            // the result of a single Fetch(0, 1000) call for routeId.
            var routesSds = new SqliteDataSource<RouteDetails>(database, RouteDetails.GetAllRoutes(clerkId));
            var routePage = routesSds.Fetch(0, 1000);
            return routePage.Any(d => d.Id == routeId);
        }

        public static List<FieldAquistionDetails> GetFieldAquistionDetails(this IMobileFieldAcquisitionDocumentRepository repository, Database database)
        {

            var d = database.Query<FieldAquistionDetails>(FieldAquistionDetails.GetAquisitionsTobeLoaded());
            return d.ToList();
           
            


        }

        public static List<FieldAcquisitionDocument> GetServerDocDetails(this IMobileFieldAcquisitionDocumentRepository repository, Database database, Guid id)
        {

           var doc = database.ExecuteScalar<string>($"Select DocContent from FieldAcquisitionData where Id = '{id}' ");

           // DocContent is read as one string and deserialised by Json.NET into a list, so it must
           // hold a JSON array of FieldAcquisitionDocument objects.
           var d = JsonConvert.DeserializeObject<List<FieldAcquisitionDocument>>(doc);
           return d;





        }


        public static List<CloseOfDayPurchaseDispatchItem> GetFieldAquistionDetailsForCloseOfDayCentre(this IMobileFieldAcquisitionDocumentRepository repository, Database database, Guid centreId)
        {
            // Per-farmer weights for the centre come from the query built by
            // CloseOfDayPurchaseDispatchItem. They are fetched once with arguments 0 and 1000 and
            // copied into a list.
            var sds = new SqliteDataSource<CloseOfDayPurchaseDispatchItem>(database, CloseOfDayPurchaseDispatchItem.GetCloseOFDayCentreWeightsForFarmers(centreId));
           var result = sds.Fetch(0, 1000);
            return result.ToList();

        }

        public static List<LaodingDetails> GetLoadedTransPorters(this IMobileVehicleLoadingDocumentRepository repository,
            Database database)
        {
            // Runs the fixed LaodingDetails.GetLoadedVehicleDetails query, which takes no
            // parameters.
            var sds = new SqliteDataSource<LaodingDetails>(database, VehicleLoadingUnloading.LaodingDetails.GetLoadedVehicleDetails);
            var result = sds.Fetch(0, 1000);
            return result.ToList();

        }

        public static MobileUser GetMobileUser(this IUserRepository repository,Database database,string username)
        {
            // Binds username as a parameter and returns the matching MobileUser row.
            var user = database
                .FindWithQuery<MobileUser>("Select * from MobileUser where username =?",
                    username);
            return user;
        }

        public static MobileVehicleManifest GetMobileVehicleManifestById(this IVehicleManifestRepository repository, Guid id, Database database)
        {
            // Find looks the manifest up by primary key. Note that id comes before database here,
            // unlike the other manifest helpers.
            var manifest = database
                .Find<MobileVehicleManifest>(id);
            return manifest;
        }


        public static List<TransPorterDetails> GetAllActiveTransporters(this ITransporterRepository repository, Database database)
        {
            var sds = new SqliteDataSource<TransPorterDetails>(database, TransPorterDetails.GetActiveTransporters);
            var result = sds.Fetch(0, 1000);
            return result.ToList();

        }

        public static int GetUnloadedAquisitionsForCentre(this IMobileFieldAcquisitionDocumentRepository repository,Guid id)
        {

            // Reads all documents through the repository's GetAll and counts matches in memory, so
            // the work grows with the total number of stored documents.
            return repository.GetAll().Count(s =>
                s.CentreId != id && s.MobileFieldAcquisitionDocumentStatus ==
                MobileFieldAcquisitionDocumentStatus.Committed);
        }

        public static int GetUnDispatchedLoadingsForCentre(this IMobileVehicleLoadingDocumentRepository repository,
            Guid id)
        {

            // Uses the same in-memory counting as the acquisitions helper, over all loading
            // documents, keeping those with status New.
            return repository.GetAll().Count(s =>
                s.CentreId != id && s.MobileVehicleLoadingDocumentStatus ==
                VehicleLoadingDocumentStatus.New);
        }

        public static decimal GetGradePrice(this ICommodityGradeRepository repository, Database database, Guid id)
        {
            // Selects only Id and Price, so the other MobileCommodityGrade properties keep their
            // default values in the returned object.
            MobileCommodityGrade gradePrice =
                database.FindWithQuery<MobileCommodityGrade>(
                    $"Select Id, Price From MobileCommodityGrade Where Id = '{id}' ");
            // An unknown grade id gives a price of 0 rather than an exception.
            if (gradePrice == null)
            {
                return decimal.Zero;
            }
            return gradePrice.Price;
        }

        public static void Save(this IVehicleManifestRepository repository, Database database,MobileVehicleManifest vehicleManifest)
        {

            // InsertOrReplace writes a new row or overwrites the row with the same primary key, so
            // saving a manifest twice leaves one row.
            database.InsertOrReplace(vehicleManifest);
        }

        public static MobileVehicleManifest GetMobileVehicleManifest(this IVehicleManifestRepository repository,
            Database database, Guid id)
        {
            var manifest = database
                .FindWithQuery<MobileVehicleManifest>(
                    $"Select * From MobileVehicleManifest Where Id = '{id}' ");
            return manifest;
        }

        public static List<MobileVehicleManifest> GetByTransporter(this IVehicleManifestRepository repository, Database database,
            Guid transporterId)
        {

            // ORDER BY 1 sorts by the table's first column. A single Fetch call with 0 and 10000
            // supplies the list.
            string sql = $" Select * from MobileVehicleManifest where TransporterId = '{transporterId}' order by 1";
            var ds = new SqliteDataSource<MobileVehicleManifest>(database,sql);
            return ds.Fetch(0, 10000).ToList();
        }

        public static bool TransporterNeedNewManifest(this IVehicleManifestRepository repository, Database database,
            Guid transporterId)
        {

            // Only Id and DocumentStatus are selected, which matches the two properties of
            // VehicleManifestSDetails.
            string sql = $" Select Id,DocumentStatus  from MobileVehicleManifest where TransporterId = '{transporterId}' order by 1";
            var ds = new SqliteDataSource<VehicleManifestSDetails>(database, sql);
            var items = ds.Fetch(0, 10000).ToList();
            // All returns true on an empty list, so a transporter with no manifests needs a new
            // one. Statuses [BatchesLoaded, BatchesLoaded] give true, and any other status in the
            // list gives false.
            return items.All(d => d.DocumentStatus == VehicleManifestStatus.BatchesLoaded);
        }
    }

    /// <summary>
    /// Row shape for the two-column status query in TransporterNeedNewManifest; its property names
    /// match the selected columns.
    /// </summary>
    public class VehicleManifestSDetails
    {
        public VehicleManifestStatus DocumentStatus { get; set; }

        public Guid Id { get; set; }
    }
}

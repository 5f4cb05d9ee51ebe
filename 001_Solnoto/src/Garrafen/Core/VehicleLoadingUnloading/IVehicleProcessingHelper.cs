/*
 * Contract for building vehicle loading, manifest and unloading documents on the device, and for
 * mapping server-side documents such as VehicleManifest and VehicleLoadingDocument to and from
 * their Mobile counterparts. Several members take a Database or MobileUser as an argument, so the
 * caller supplies the storage and the acting user. Results come back as domain objects, lists or
 * tuples rather than through state shared on the interface.
 */
using System;
using System.Collections.Generic;
using Garrafen.Core.LoadVehicle;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.CommodityBatches;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.FieldAcquisitionDocuments;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleLoading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VManifest;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Garrafen.Core.Reports.DispatchReports;
using Solnoto.Core.Domain.Master.CommodityEntities;

namespace Garrafen.Core.VehicleLoadingUnloading
{
    public interface IVehicleProcessingHelper
    {
        /// <summary>
        /// Returns four positional items: Item1 a success flag, Item2 the resulting
        /// MobileVehicleManifest, Item3 a message string and Item4 an Exception, so callers must
        /// read them by position.
        /// </summary>
        Tuple<bool, MobileVehicleManifest, string, Exception> GenerateVehicleUnloading(VehicleUnloadingTransferType transferType, decimal transfarWeight, MobileVehicleManifest mobileVehicleManifest, MobilePurchasingClerk clerk, MobileUser User, string comment);

        MobileVehicleManifest GenerateMobileVehicleManifest(VehicleManifest vehicleManifest);

        List<LoadingSummary> GenerateDispatchSummary(List<MobileVehicleLoadingDocument> loadingdocuments);

        VehicleManifest GenerateNewVehicleManifest(VehicleLoadingDocument loadingdocument, MobileVehicleLoadingDocument document, MobileUser user);

        /// <summary>
        /// Returns LoadDispatchTracker entries, the same type DispatchManifest accepts, so an entry
        /// from this call can be passed on to dispatch.
        /// </summary>
        List<LoadDispatchTracker> NeedNewManifest(Guid transporterId);

        MobileVehicleManifest GetParentMobileVehicleManifest(Guid vehicleManifestId);

        void AddVehicleLoadingDocumentToExistingVm(MobileVehicleLoadingDocument document, VehicleLoadingDocument vehicleLoadingDocument, string driverName, Database db);

        /// <summary>
        /// The result pairs the VehicleLoadingDocument, read as Item1, with a
        /// FieldAcquisitionDocument list, read as Item2.
        /// </summary>
        Tuple<VehicleLoadingDocument, List<FieldAcquisitionDocument>> GenerateVehicleLoading(List<FieldAquistionDetails> acquisitions, MobileVehicleLoadingDocument document, string driverName, Database database);

        VehicleManifest DispatchManifest(LoadDispatchTracker vehicleManifest, CommodityGradeRef gradeRef, List<VehicleLoadSummary> vehicleLoadSummaries, List<UnloadingSummary> unloadings, MobileUser user, PurchasingClerk purchasingClerk);

        void UpdateLoadedDocuments(List<MobileVehicleLoadingDocument> loadingDocuments);

        void SaveMobileVehicleManifest(MobileVehicleLoadingDocument document, VehicleManifest vehicleManifest);

        void PerFormAoutomaticLoading(List<FieldAcquisitionDocument> serverFieldAcquisitionDocuments, List<MobileAcquisitionTransactionEntry> mobileFAcquisitionTransactionEntries, MobileVehicleLoadingDocument document);
    }
}
